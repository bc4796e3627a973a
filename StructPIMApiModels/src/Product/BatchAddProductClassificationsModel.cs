/*
 * Has the same fields as AddProductClassificationsModel plus the product id, so each entry names
 * its own product.
 */
using System.Collections.Generic;

namespace Struct.PIM.Api.Models.Product
{
    public class BatchAddProductClassificationsModel
    {
        public int ProductId { get; set; }
        public List<int> CategoryIds { get; set; }
        public int? Primary { get; set; }
    }
}
