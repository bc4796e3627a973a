/*
 * Requests attribute values for the given variant ids, using the filters inherited from
 * ValueRequestModel.
 */
using System.Collections.Generic;
using Struct.PIM.Api.Models.Shared;
using Struct.PIM.Api.Models.Variant;

namespace Struct.PIM.Api.Models.Variant
{
    public class VariantValuesRequestModel : ValueRequestModel
    {
        public List<int> VariantIds { get; set; }
    }
}
