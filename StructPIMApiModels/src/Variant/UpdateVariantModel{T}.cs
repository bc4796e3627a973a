/*
 * Holds the same partial variant update fields as UpdateVariantModel, with the values typed as T.
 */
using System;

namespace Struct.PIM.Api.Models.Variant
{
    public class UpdateVariantModel<T>
    {
        public int? ProductId { get; set; }
        public bool? IsArchived { get; set; }
        public Guid? ArchiveReason { get; set; }
        public int? SortOrder { get; set; }
        public T Values { get; set; }
    }
}
