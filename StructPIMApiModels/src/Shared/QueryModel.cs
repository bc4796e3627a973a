/*
 * Abstract base for search queries; each has a boolean operator and a type name that selects the
 * subclass when JSON is read.
 */
using Newtonsoft.Json;

namespace Struct.PIM.Api.Models.Shared
{
    [JsonConverter(typeof(QueryModelConverter))]
    public abstract class QueryModel
    {
        public BooleanOperator BooleanOperator { get; set; }
        public string QueryModelType => GetType().Name;
    }
}
