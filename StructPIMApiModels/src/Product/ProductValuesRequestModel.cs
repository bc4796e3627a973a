/*
 * Requests attribute values for the given product ids, using the scope, alias, Uid, culture,
 * segment and timestamp filters inherited from ValueRequestModel.
 */
using System.Collections.Generic;
using Struct.PIM.Api.Models.Shared;
using Struct.PIM.Api.Models.Product;

namespace Struct.PIM.Api.Models.Product
{
    public class ProductValuesRequestModel : ValueRequestModel
    {
        public List<int> ProductIds { get; set; }
    }
}
