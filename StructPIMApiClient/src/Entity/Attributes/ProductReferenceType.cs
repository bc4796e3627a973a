/*
 * Numeric values are set explicitly, so reordering members does not change them.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    public enum ProductReferenceType
    {
            ProductGroup = 10,
            Product = 20,
            Variant = 30,
            Collection = 40,
    }
}
