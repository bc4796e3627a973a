/*
 * Describes a product reference attribute: whether several references are allowed, and which kinds
 * of item, from variants to groups and collections, may be selected.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    public class ProductAttribute : Attribute
    {
        public bool AllowMultiple { get; set; }

        public bool AllowVariantSelection { get; set; }

        public bool AllowProductSelection { get; set; }

        public bool AllowProductGroupSelection { get; set; }

        public bool AllowProductCollectionSelection { get; set; }

        public bool AllowVariantCollectionSelection { get; set; }

        public bool SelectOnlySubItems { get; set; }
    }
}
