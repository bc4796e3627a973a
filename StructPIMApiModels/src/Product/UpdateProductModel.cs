/*
 * Holds a partial product update: nullable structure, variation definition and archive fields, an
 * optional set of classifications, and attribute values keyed by string.
 */
using System;
using Struct.PIM.Api.Models.Shared;

namespace Struct.PIM.Api.Models.Product
{
    public class UpdateProductModel : HasAttributeValues
    {
        public Guid? ProductStructureUid { get; set; }
        public Guid? VariationDefinitionUid { get; set; }

        public bool? IsArchived { get; set; }
        public Guid? ArchiveReason { get; set; }

        public AddProductClassificationsModel Classifications { get; set; }
    }
}
