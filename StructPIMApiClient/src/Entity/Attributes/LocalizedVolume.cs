/*
 * Per-language three-dimensional value that TypedAs assembles from LocalizedX, LocalizedY and
 * LocalizedZ, each axis held in its own TranslatedValue.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    public class LocalizedVolume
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

        public TranslatedValue<decimal?> Z
        {
            get;
            set;
        }
    }
}
