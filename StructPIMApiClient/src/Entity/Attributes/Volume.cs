/*
 * Plain three-dimensional value that TypedAs builds from X, Y and Z; any axis may be null.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    public class Volume
    {
        public decimal? X
        {
            get;
            set;
        }

        public decimal? Y
        {
            get;
            set;
        }

        public decimal? Z
        {
            get;
            set;
        }
    }
}
