using System;

namespace Struct.PIM.Api.Models.Attribute
{
    /// <summary>
    /// An attribute, known by its uid and its alias.
    /// </summary>
    public class Attribute
    {
        public Guid Uid { get; set; }
        public string Alias { get; set; }
    }
}
