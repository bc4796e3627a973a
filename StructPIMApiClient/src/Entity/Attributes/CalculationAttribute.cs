/*
 * Describes a calculated attribute: a formula, display settings, and a unit that is either one
 * global string or translated.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    public class CalculationAttribute : Attribute
    {
        /// <summary>
        /// TranslatedUnit starts non-null, so translations can be added right after construction
        /// without a null check.
        /// </summary>
        public CalculationAttribute()
        {
            this.TranslatedUnit = new TranslatedValue<string>();
        }

        public int? InputWidth { get; set; }

        #region Value
        public bool ValueIsTranslatable { get; set; }
        #endregion

        public bool ShowIfEmpty { get; set; }

        public string Formula { get; set; }

        public TranslatedValue<string> TranslatedUnit { get; set; }

        public string GlobalUnit { get; set; }

        public bool UnitIsTranslatable { get; set; }

        private bool Localized { get; set; }
    }
}
