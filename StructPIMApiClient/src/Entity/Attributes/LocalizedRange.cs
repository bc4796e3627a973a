/*
 * Per-language range that TypedAs builds from LocalizedFrom and LocalizedTo, each end translated
 * separately.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    public class LocalizedRange
    {
        public TranslatedValue<decimal?> From
        {
            get;
            set;
        }

        public TranslatedValue<decimal?> To
        {
            get;
            set;
        }
    }
}
