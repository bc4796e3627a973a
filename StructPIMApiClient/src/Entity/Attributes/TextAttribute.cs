/*
 * Describes a text attribute: input height, translatable values, optional rich text with a chosen
 * toolbar, a regular expression with its description, and a unit that is global or translated.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    using System.Collections.Generic;

    public class TextAttribute : Attribute
    {
        /// <summary>
        /// TranslatedUnit starts as a new instance rather than null, so translations can be added
        /// at once; the setter can still replace it with null.
        /// </summary>
        public TextAttribute()
        {
            this.TranslatedUnit = new TranslatedValue<string>();
        }

        public int? InputHeight { get; set; }

        #region Value
        public bool ValueIsTranslatable { get; set; }
        #endregion
        #region RichText
        public bool UseRichText { get; set; }

        public List<string> RichTextToolbarOptions { get; set; }
        #endregion
        #region Bounderies
        public string RegEx { get; set; }

        public string RegExDescription { get; set; }
        #endregion
        #region Unit
        public TranslatedValue<string> TranslatedUnit { get; set; }

        public string GlobalUnit { get; set; }

        public bool UnitIsTranslatable { get; set; }
        #endregion
    }
}
