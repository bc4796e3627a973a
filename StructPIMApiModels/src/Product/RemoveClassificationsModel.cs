/*
 * Names a product and the category ids whose classifications are to be removed from it.
 */
using System.Collections.Generic;

namespace Struct.PIM.Api.Models.Product
{
    public class RemoveClassificationsModel
    {
        public int ProductId { get; set; }
        public List<int> CategoryIds { get; set; }
    }
}
