/*
 * Per-language two-dimensional value that TypedAs builds from LocalizedX and LocalizedY.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    public class LocalizedArea
    {
        public TranslatedValue<decimal?> X
        {
            get;
            set;
        }

        public TranslatedValue<decimal?> Y
        {
            get;
            set;
        }
    }
}
