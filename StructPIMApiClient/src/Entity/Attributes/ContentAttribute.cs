/*
 * Describes a content selection attribute: translatable values, single or multiple selection with
 * optional count bounds, a fallback language and allowed selection types.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    using System;
    using System.Collections.Generic;

    public class ContentAttribute : Attribute
    {
        public bool ValueIsTranslatable { get; set; }

        public bool AllowMultiselect { get; set; }

        public int? MinSelect { get; set; }

        public int? MaxSelect { get; set; }

        public int? FallbackLanguage { get; set; }

        public List<string> AllowedSelectionTypes { get; set; }
    }
}
