/*
 * Holds one identifier setup: an alias, a pattern string and the Guids of the attributes the
 * pattern uses.
 */
using System;
using System.Collections.Generic;

namespace Struct.PIM.Api.Models.DataConfiguration
{
    public class IdentifierDefinition
    {
        public IdentifierDefinition()
        {
            // Each new instance gets a random Uid, and JSON that carries a Uid overwrites it.
            Uid = Guid.NewGuid();
        }

        public Guid Uid { get; set; }
        public string Alias { get; set; }
        public string IdentifierPattern { get; set; }
        public List<Guid> IdentifierAttributes { get; set; }
    }
}
