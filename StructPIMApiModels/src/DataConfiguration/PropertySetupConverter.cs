using System;
using Newtonsoft.Json.Linq;
using Struct.PIM.Api.Models.Shared;

namespace Struct.PIM.Api.Models.DataConfiguration
{
    /// <summary>
    /// Reads a PropertySetup by creating the subclass named in its Type property.
    /// </summary>
    public class PropertySetupConverter : JsonCreationConverter<PropertySetup>
    {
        protected override PropertySetup Create(Type objectType, JObject jObject)
        {
            // The subclass lies in this namespace and needs a public parameterless constructor.
            var type = typeof(PropertySetup).Assembly.GetType("Struct.PIM.Api.Models.DataConfiguration." + jObject.Value<string>("Type"));
            return (PropertySetup)Activator.CreateInstance(type);
        }
    }
}
