/*
 * Pairs a variant id with the untyped update to apply to that variant.
 */
namespace Struct.PIM.Api.Models.Variant
{
    public class BatchUpdateVariantModel
    {
        public int VariantId { get; set; }
        public UpdateVariantModel UpdateModel { get; set; }
    }
}
