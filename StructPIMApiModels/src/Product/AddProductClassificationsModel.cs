/*
 * Lists the category ids a product is to be classified under, with an optional primary category
 * id.
 */
using System.Collections.Generic;

namespace Struct.PIM.Api.Models.Product
{
    public class AddProductClassificationsModel
    {
        public List<int> CategoryIds { get; set; }
        public int? Primary { get; set; }
    }
}
