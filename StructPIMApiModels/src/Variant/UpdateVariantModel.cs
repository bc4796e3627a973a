/*
 * Holds a partial variant update: nullable product id, archive state, archive reason and sort
 * order, plus attribute values keyed by string.
 */
using System;
using Struct.PIM.Api.Models.Shared;

namespace Struct.PIM.Api.Models.Variant
{
    public class UpdateVariantModel : HasAttributeValues
    {
        public int? ProductId { get; set; }
        public bool? IsArchived { get; set; }
        public Guid? ArchiveReason { get; set; }
        public int? SortOrder { get; set; }
    }
}
