/*
 * Holds one variant's id and its values as a typed object T.
 */
namespace Struct.PIM.Api.Models.Variant
{
    public class VariantAttributeValuesModel<T>
    {
        public int VariantId { get; set; }
        public T Values { get; set; }
    }
}
