/*
 * Describes a number attribute: decimal count and rendering, input width, translatable values, a
 * unit that is either one global string or translated, and a regular expression with a description
 * for checking input.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    public class NumberAttribute : Attribute
    {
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
