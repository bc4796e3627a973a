/*
 * Holds a new variant's product id, an optional sort order and attribute values keyed by string.
 */
using Struct.PIM.Api.Models.Shared;

namespace Struct.PIM.Api.Models.Variant
{
    public class CreateVariantModel : HasAttributeValues
    {
        public int ProductId { get; set; }
        public int? SortOrder { get; set; }
    }
}
