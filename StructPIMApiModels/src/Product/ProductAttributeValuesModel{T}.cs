/*
 * Holds one product's id and its values as a typed object T.
 */
namespace Struct.PIM.Api.Models.Product
{
    public class ProductAttributeValuesModel<T>
    {
        public int ProductId { get; set; }
        public T Values { get; set; }
    }
}
