/*
 * Base for models that carry attribute values as a string-keyed dictionary of untyped objects.
 */
using System.Collections.Generic;

namespace Struct.PIM.Api.Models.Shared
{
    public abstract class HasAttributeValues
    {
        public Dictionary<string, object> Values { get; set; }
    }
}
