/*
 * Pairs a name pattern with the Guids of the attributes that feed it; products and variation
 * definitions both use it.
 */
using System;
using System.Collections.Generic;

namespace Struct.PIM.Api.Models.DataConfiguration
{
    public class NameConfiguration
    {
        public string NamePattern { get; set; }
        public List<Guid> NameAttributes { get; set; }
    }
}
