/*
 * Abstract base for property setups that gives each one a Uid, optional view and save permission
 * Guids, and a Type name; IdSetup is a subclass with no members of its own.
 */
using System;
using Newtonsoft.Json;

namespace Struct.PIM.Api.Models.DataConfiguration
{
    [JsonConverter(typeof(PropertySetupConverter))]
    public abstract class PropertySetup
    {
        public PropertySetup()
        {
            Uid = Guid.NewGuid();
        }

        public Guid Uid { get; set; }
        public Guid? ViewPermission { get; set; }
        public Guid? SavePermission { get; set; }

        /// <summary>
        /// Reports the runtime class name, so an IdSetup instance yields "IdSetup", not
        /// "PropertySetup".
        /// </summary>
        public string Type => this.GetType().Name;
    }

    public class IdSetup : PropertySetup
    { }
}
