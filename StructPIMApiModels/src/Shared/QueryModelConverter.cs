/*
 * Reads a QueryModel from JSON by turning its QueryModelType value into a class in the Shared
 * namespace and creating an empty instance, which JsonCreationConverter then populates. Type
 * lookups are cached in one static dictionary shared by every converter instance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace Struct.PIM.Api.Models.Shared
{
    public class QueryModelConverter : JsonCreationConverter<QueryModel>
    {
        protected override QueryModel Create(Type objectType, JObject jObject)
        {//Called by JSON Library, just returns one, all properties will be set by the main JSON library based on JObject
            // A serialized SimpleQueryModel carries QueryModelType "SimpleQueryModel", so it maps
            // back to Struct.PIM.Api.Models.Shared.SimpleQueryModel; nested SubQueries pass
            // through here too.
            var type = GetTypeFromQueryModelType(jObject.Value<string>("QueryModelType"));
            return (QueryModel)Activator.CreateInstance(type);
        }

        private static readonly Dictionary<string, Type> queryModelTypeMap = new Dictionary<string, Type>();
        private static readonly object LockObjFindType = new object();

        public static Type GetTypeFromQueryModelType(string queryModelType)
        {
            lock (LockObjFindType)
            {
                // The Dictionary is not thread-safe, so each lookup and insert runs under the one
                // lock; the key is the type name with a fixed prefix.
                if (!queryModelTypeMap.TryGetValue("queryModelCtor" + queryModelType, out var type))
                {
                    // An unknown name gives null, which is cached as well, and
                    // Activator.CreateInstance then throws for it.
                    type = typeof(QueryModel).Assembly.GetType("Struct.PIM.Api.Models.Shared." + queryModelType);
                    queryModelTypeMap.Add("queryModelCtor" + queryModelType, type);
                }
                return type;
            }
        }
    }
}
