using System.Collections.Generic;

namespace Struct.PIM.Api.Models.DataConfiguration
{
    /// <summary>
    /// The properties asked for when an entity is created.
    /// </summary>
    public class WizardSetup
    {
        public List<PropertySetup> Properties { get; set; }
    }
}
