/*
 * Holds what a new product needs: its product structure Uid, an optional variation definition,
 * category ids with an optional primary one, and attribute values keyed by string.
 */
using System;
using System.Collections.Generic;
using Struct.PIM.Api.Models.Shared;

namespace Struct.PIM.Api.Models.Product
{
    public class CreateProductModel : HasAttributeValues
    {
        public Guid ProductStructureUid { get; set; }
        public Guid? VariationDefinitionUid { get; set; }

        public List<int> CategoryIds { get; set; }
        public int? PrimaryCategoryId { get; set; }
    }
}
