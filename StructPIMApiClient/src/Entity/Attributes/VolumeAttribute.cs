/*
 * Describes a volume attribute: decimal count and rendering, input width, translatable values, a
 * global or translated unit, and a regular expression with its description.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    public class VolumeAttribute : Attribute
    {
        /// <summary>
        /// TranslatedUnit begins as a new instance, so it is not null right after construction.
        /// </summary>
        public VolumeAttribute()
        {
            this.TranslatedUnit = new TranslatedValue<string>();
        }

        public int NumberOfDecimals { get; set; }

        public bool AlwaysRenderAllDecimals { get; set; }

        public int? InputWidth { get; set; }

        #region Value
        public bool ValueIsTranslatable { get; set; }
        #endregion
        #region Unit
        public TranslatedValue<string> TranslatedUnit { get; set; }

        public string GlobalUnit { get; set; }

        public bool UnitIsTranslatable { get; set; }

        #endregion
        #region Bounderies
        public string RegEx { get; set; }

        public string RegExDescription { get; set; }
        #endregion
    }
}
