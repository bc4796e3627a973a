/*
 * Describes one classification of a product into a category: the category id, whether it is
 * primary, an owner reference string and an optional sort order.
 */
namespace Struct.PIM.Api.Models.Product
{
    public class ProductClassificationModel
    {
        public int CategoryId { get; set; }
        public bool IsPrimary { get; set; }
        public string OwnerReference { get; set; }
        public int? SortOrder { get; set; }
    }
}
