/*
 * Pairs a product id with a typed update whose values are of type T.
 */
namespace Struct.PIM.Api.Models.Product
{
    public class BatchUpdateProductModel<T>
    {
        public int ProductId { get; set; }
        public UpdateProductModel<T> UpdateModel { get; set; }
    }
}
