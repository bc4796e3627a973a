/*
 * Describes a range attribute: decimal count and rendering, input width, translatable values, a
 * global or translated unit, and a regular expression with its description.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// TranslatedUnit is set to a new instance, so it is not null right after construction,
        /// though the setter can still replace it.
        /// </summary>
        public RangeAttribute()
        {
            this.TranslatedUnit = new TranslatedValue<string>();
        }

        public int NumberOfDecimals { get; set; }

        public bool AlwaysRenderAllDecimals { get; set; }

        public int? InputWidth { get; set; }

        #region Value
        public bool ValueIsTranslatable { get; set; }
        #endregion

        public TranslatedValue<string> TranslatedUnit { get; set; }

        public string GlobalUnit { get; set; }

        public bool UnitIsTranslatable { get; set; }

        #region Bounderies
        public string RegEx { get; set; }

        public string RegExDescription { get; set; }
        #endregion
    }
}
