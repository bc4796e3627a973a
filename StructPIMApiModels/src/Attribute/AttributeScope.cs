using System;

namespace Struct.PIM.Api.Models.Attribute
{
    /// <summary>
    /// A scope that attributes can be grouped under.
    /// </summary>
    public class AttributeScope
    {
        public Guid Uid { get; set; }
        public string Alias { get; set; }
    }
}
