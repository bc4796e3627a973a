/*
 * One item reference; TypedAs returns a list of these for product values, each naming an item id,
 * its name and its reference kind.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    public class ProductReferenceDTO
    {
        public string ItemId
        {
            get;
            set;
        }

        public string ItemName
        {
            get;
            set;
        }

        public ProductReferenceType ReferenceType
        {
            get;
            set;
        }
    }
}
