/*
 * Describes a composite attribute built from nested SubAttributes; the other settings choose which
 * sub values are rendered and which separators join them.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    using System;
    using System.Collections.Generic;

    public class ComplexAttribute : Attribute
    {
        public List<Attribute> SubAttributes { get; set; }

        public bool AllowMultipleRows { get; set; }

        public List<Guid> RenderValuesForAttributeUids { get; set; }

        public List<Guid> RenderValuesForBackofficeAttributeUids { get; set; }

        /// <summary>
        /// Unlike the two Guid lists above, these identifiers are strings.
        /// </summary>
        public List<string> RenderValuesForListViewAttributeUids { get; set; }

        public string RenderedValueSeparator { get; set; }

        public string RenderedValueInBackofficeSeparator { get; set; }
    }
}
