/*
 * Pairs a product id with the untyped update to apply to that product.
 */
namespace Struct.PIM.Api.Models.Product
{
    public class BatchUpdateProductModel
    {
        public int ProductId { get; set; }
        public UpdateProductModel UpdateModel { get; set; }
    }
}
