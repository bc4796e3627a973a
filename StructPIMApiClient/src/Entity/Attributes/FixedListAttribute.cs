/*
 * Describes a fixed list attribute with an optional global list id, single or multiple choice,
 * table view, and default values referenced by Uid.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    using System;
    using System.Collections.Generic;

    public class FixedListAttribute : Attribute
    {
        public int? GlobalListId { get; set; }

        public bool AllowMultipleValues { get; set; }

        public bool EnableTableView { get; set; }

        public List<Guid> DefaultAttributeValueUids { get; set; }
    }
}
