/*
 * Defines a product structure: its Uid, alias and label, whether it has variants, product and
 * variant configurations, variation definitions, and separate identifier definitions for products
 * and for variants.
 */
using System;
using System.Collections.Generic;
using Struct.PIM.Api.Models.DataConfiguration;

namespace Struct.PIM.Api.Models.ProductStructure
{
    public class ProductStructure
    {
        public ProductStructure()
        {
            // A new structure gets a random Uid, and one read from JSON that carries a Uid keeps
            // that value instead.
            Uid = Guid.NewGuid();
        }

        public Guid Uid { get; set; }
        public string Alias { get; set; }
        public string Label { get; set; }
        public bool HasVariants { get; set; }
        public ProductConfiguration ProductConfiguration { get; set; }
        public VariantConfiguration VariantConfiguration { get; set; }
        public List<VariationDefinition> VariationDefinitions { get; set; }
        public List<IdentifierDefinition> ProductIdentifierDefinitions { get; set; }
        public List<IdentifierDefinition> VariantIdentifierDefinitions { get; set; }
    }
}
