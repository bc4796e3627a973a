/*
 * Holds one product's id and its attribute values, keyed by string.
 */
using Struct.PIM.Api.Models.Shared;

namespace Struct.PIM.Api.Models.Product
{
    public class ProductAttributeValuesModel : HasAttributeValues
    {
        public int ProductId { get; set; }
    }
}
