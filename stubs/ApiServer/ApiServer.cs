// Stand-in for the product-information web service, which cannot be had here. It answers the routes
// that the client library calls, keeps its state in memory, and reads and writes bodies with
// Newtonsoft.Json and the model classes of StructPIMApiModels.
//
// Settings: ApiKey (every request must carry "Authorization: ApiKey <ApiKey>", else 401) and Seed
// (a JSON file with the catalogues, products and enrichment insight setups that no call creates).
// A request it cannot carry out gets 400 with an ErrorResponse body (Message, ExceptionMessage).
//
// Rules it applies:
// - an identifier alias is the alias of the attribute value that identifies a variant;
// - a search FieldUid is an attribute's uid: the filter compares the variant's value under that
//   attribute's alias; filters and sub-queries combine by their BooleanOperator;
// - a value request honours VariantIds, Aliases and Uids; other fields are accepted and ignored;
// - an entity is referenced by a variant when one of the variant's values (or an item of a list
//   value) equals the entity's id; for an attribute, when the variant holds a value under its
//   alias; ReferencingVariants lists them, the other lists stay empty;
// - an insight setup of entity type Variant applies to a variant through the configuration whose
//   uid is the variant's product structure uid: MissingData is the required data whose
//   DataReference names an alias without a value, Completeness the percentage present, null when
//   no configuration applies; Ignored is what the toggle last set;
// - a publication is a plain-text stand-in for the rendered document: template, language, and for
//   each category its id, name and product ids (data-only also lists each product's variants with
//   their values; multipage names the inserts before and after).
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Struct.PIM.Api.Models.Asset;
using Struct.PIM.Api.Models.Attribute;
using Struct.PIM.Api.Models.Catalogue;
using Struct.PIM.Api.Models.EnrichmentInsight;
using Struct.PIM.Api.Models.ProductStructure;
using Struct.PIM.Api.Models.Security;
using Struct.PIM.Api.Models.Shared;
using Struct.PIM.Api.Models.Variant;

namespace Struct.PIM.Api.Stub
{
    public static partial class ApiServer
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        /// <summary>
        /// Builds and starts the service with the given command-line arguments (--urls, --ApiKey,
        /// --Seed); the bound addresses can be read from the returned app's Urls.
        /// </summary>
        public static WebApplication Start(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            var app = builder.Build();
            var apiKey = app.Configuration["ApiKey"];
            var store = new Store(JsonConvert.DeserializeObject<Seed>(File.ReadAllText(app.Configuration["Seed"]), Settings));
            var gate = new SemaphoreSlim(1);

            app.Use(async (context, next) =>
            {
                if (context.Request.Headers.Authorization != "ApiKey " + apiKey)
                {
                    context.Response.StatusCode = 401;
                    return;
                }

                // One request at a time, so the in-memory state needs no other locking.
                await gate.WaitAsync();
                try
                {
                    await next();
                }
                catch (StubException e)
                {
                    context.Response.StatusCode = 400;
                    context.Response.ContentType = "application/json";
                    await context.Response.WriteAsync(JsonConvert.SerializeObject(new { Message = e.Message, ExceptionMessage = e.Message }));
                }
                finally
                {
                    gate.Release();
                }
            });

            MapVariants(app, store);
            MapSetup(app, store);
            MapAssets(app, store);
            app.Start();
            return app;
        }

        private static async Task<T> Body<T>(HttpRequest request)
        {
            using (var reader = new StreamReader(request.Body))
            {
                return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync(), Settings);
            }
        }

        private static IResult Json(object value)
        {
            return Results.Content(JsonConvert.SerializeObject(value), "application/json");
        }

        private static T Found<TKey, T>(IDictionary<TKey, T> items, TKey key, string what)
        {
            return items.TryGetValue(key, out var item) ? item : throw new StubException($"Unknown {what} {key}");
        }

        /// <summary>
        /// The variants holding the id as a value or as an item of a list value.
        /// </summary>
        private static List<EntityReferenceDetail> ReferencingVariants(Store store, string id)
        {
            return (from variant in store.Variants.Values
                    from value in variant.Values
                    where Holds(value.Value, id)
                    select new EntityReferenceDetail { EntityId = variant.Model.Id, AttributeUid = store.AttributeUid(value.Key) }).ToList();
        }

        private static bool Holds(JToken value, string id)
        {
            return value is JArray list ? list.Any(item => Holds(item, id)) : value is JValue && value.Type != JTokenType.Null && value.ToString() == id;
        }

        private class StubException : Exception
        {
            public StubException(string message) : base(message) { }
        }

        private class Seed
        {
            public List<SeedCatalogue> Catalogues { get; set; } = new List<SeedCatalogue>();
            public List<SeedProduct> Products { get; set; } = new List<SeedProduct>();
            public List<EnrichmentInsightSetup> EnrichmentInsightSetups { get; set; } = new List<EnrichmentInsightSetup>();
        }

        private class SeedCatalogue
        {
            public Guid Uid { get; set; }
            public List<CategoryModel> Categories { get; set; }
        }

        private class SeedProduct
        {
            public int Id { get; set; }
            public Guid ProductStructureUid { get; set; }
            public List<int> CategoryIds { get; set; }
        }

        private class StoredVariant
        {
            public VariantModel Model { get; set; }
            public Dictionary<string, JToken> Values { get; set; } = new Dictionary<string, JToken>();
            public HashSet<Guid> Ignored { get; } = new HashSet<Guid>();
        }

        private class StoredAsset
        {
            public AssetModel Model { get; set; }
            public byte[] Data { get; set; }
        }

        private class Store
        {
            public Store(Seed seed)
            {
                Catalogues = seed.Catalogues.ToDictionary(c => c.Uid);
                Products = seed.Products.ToDictionary(p => p.Id);
                Insights = seed.EnrichmentInsightSetups;
            }

            public Dictionary<Guid, SeedCatalogue> Catalogues { get; }
            public Dictionary<int, SeedProduct> Products { get; }
            public List<EnrichmentInsightSetup> Insights { get; }
            public SortedDictionary<int, StoredVariant> Variants { get; } = new SortedDictionary<int, StoredVariant>();
            public Dictionary<Guid, Models.Attribute.Attribute> Attributes { get; } = new Dictionary<Guid, Models.Attribute.Attribute>();
            public Dictionary<Guid, AttributeScope> Scopes { get; } = new Dictionary<Guid, AttributeScope>();
            public Dictionary<int, AttributeGroup> Groups { get; } = new Dictionary<int, AttributeGroup>();
            public Dictionary<Guid, ProductStructure> Structures { get; } = new Dictionary<Guid, ProductStructure>();
            public Dictionary<Guid, PermissionModel> Permissions { get; } = new Dictionary<Guid, PermissionModel>();
            public Dictionary<Guid, PermissionGroupModel> PermissionGroups { get; } = new Dictionary<Guid, PermissionGroupModel>();
            public Dictionary<string, StoredAsset> Assets { get; } = new Dictionary<string, StoredAsset>();
            public Dictionary<string, FolderModel> Folders { get; } = new Dictionary<string, FolderModel>();
            public int LastId { get; set; }

            public Guid AttributeUid(string alias)
            {
                return Attributes.Values.FirstOrDefault(a => a.Alias == alias)?.Uid ?? Guid.Empty;
            }
        }
    }
}
