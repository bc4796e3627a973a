/*
 * Pairs a variant id with a typed update whose values are of type T.
 */
namespace Struct.PIM.Api.Models.Variant
{
    public class BatchUpdateVariantModel<T>
    {
        public int VariantId { get; set; }
        public UpdateVariantModel<T> UpdateModel { get; set; }
    }
}
