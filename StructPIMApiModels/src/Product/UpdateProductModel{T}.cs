/*
 * Holds the same partial product update fields as UpdateProductModel, but types the values as T
 * instead of using a string-keyed dictionary.
 */
using System;

namespace Struct.PIM.Api.Models.Product
{
    public class UpdateProductModel<T>
    {
        public Guid? ProductStructureUid { get; set; }
        public Guid? VariationDefinitionUid { get; set; }

        public bool? IsArchived { get; set; }
        public Guid? ArchiveReason { get; set; }

        public AddProductClassificationsModel Classifications { get; set; }
        public T Values { get; set; }
    }
}
