/*
 * Returns a page of products with the total, remaining and last id counters from PagedResultSet.
 */
using System.Collections.Generic;
using Struct.PIM.Api.Models.Shared;

namespace Struct.PIM.Api.Models.Product
{
    public class ProductsResultSet : PagedResultSet
    {
        public List<ProductModel> Products { get; set; }
    }
}
