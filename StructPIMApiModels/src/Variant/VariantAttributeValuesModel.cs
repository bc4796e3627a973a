/*
 * Holds one variant's id and its attribute values, keyed by string.
 */
using Struct.PIM.Api.Models.Shared;

namespace Struct.PIM.Api.Models.Variant
{
    public class VariantAttributeValuesModel : HasAttributeValues
    {
        public int VariantId { get; set; }
    }
}
