/*
 * Plain range that TypedAs builds from From and To; either end may be null.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    public class Range
    {
        public decimal? From
        {
            get;
            set;
        }

        public decimal? To
        {
            get;
            set;
        }

        public Range()
        {
        }
    }
}
