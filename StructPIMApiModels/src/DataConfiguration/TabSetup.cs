using System.Collections.Generic;

namespace Struct.PIM.Api.Models.DataConfiguration
{
    /// <summary>
    /// A named tab and the properties it shows.
    /// </summary>
    public class TabSetup
    {
        public string Name { get; set; }
        public List<PropertySetup> Properties { get; set; }
    }
}
