/*
 * Defines one way to vary a product: an alias, a name, a name configuration, the Guids of the
 * attributes that set each variant apart, and a sort order.
 */
using System;
using System.Collections.Generic;
using Struct.PIM.Api.Models.DataConfiguration;

namespace Struct.PIM.Api.Models.ProductStructure
{
    public class VariationDefinition
    {
        public VariationDefinition()
        {
            // Each instance starts with a random Uid unless one is assigned afterwards.
            Uid = Guid.NewGuid();
        }

        public Guid Uid { get; set; }
        public string Alias { get; set; }
        public string Name { get; set; }
        public NameConfiguration NameConfiguration { get; set; }
        public List<Guid> DefiningAttributes { get; set; }
        public int SortOrder { get; set; }
    }
}
