using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;
using Struct.PIM.Api.Models.EnrichmentInsight;
using Struct.PIM.Api.Models.Shared;
using Struct.PIM.Api.Models.Variant;

namespace Struct.PIM.Api.Stub
{
    public static partial class ApiServer
    {
        private static void MapVariants(WebApplication app, Store store)
        {
            app.MapPost("/variants", async (HttpRequest request) =>
            {
                var ids = new List<int>();
                foreach (var create in await Body<List<CreateVariantModel>>(request))
                {
                    var product = Found(store.Products, create.ProductId, "product");
                    var variant = new StoredVariant { Model = new VariantModel { Id = ++store.LastId, ProductId = product.Id, SortOrder = create.SortOrder ?? 0, Created = DateTimeOffset.Now, LastModified = DateTimeOffset.Now, ProductStructureUid = product.ProductStructureUid } };
                    SetValues(variant, create.Values);
                    store.Variants.Add(variant.Model.Id, variant);
                    ids.Add(variant.Model.Id);
                }
                return Json(ids);
            });
            app.MapGet("/variants/{id:int}", (int id) => Json(Found(store.Variants, id, "variant").Model));
            app.MapPost("/variants/batch", async (HttpRequest request) => Json((await Body<List<int>>(request)).Select(id => Found(store.Variants, id, "variant").Model)));
            app.MapGet("/variants/ids", (bool includeArchived) => Json(Listed(store, includeArchived).Select(v => v.Model.Id)));
            app.MapGet("/variants", (bool includeArchived, int limit, int? afterId) =>
            {
                var listed = Listed(store, includeArchived).ToList();
                var page = listed.Where(v => v.Model.Id > (afterId ?? 0)).Take(limit).Select(v => v.Model).ToList();
                var lastId = page.Count > 0 ? page.Last().Id : afterId ?? 0;
                return Json(new VariantsResultSet { Total = listed.Count, Remaining = listed.Count(v => v.Model.Id > lastId), LastId = lastId, Variants = page });
            });
            app.MapPost("/variants/search", async (HttpRequest request) =>
            {
                var search = await Body<SearchModel>(request);
                return Json(Listed(store, search.IncludeArchived).Where(v => search.QueryModel == null || Matches(store, v, search.QueryModel)).Select(v => v.Model.Id).ToList());
            });

            app.MapGet("/variants/identifiers/{alias}", (string alias) => Json(store.Variants.Values.Where(v => v.Values.ContainsKey(alias)).GroupBy(v => v.Values[alias].ToString()).ToDictionary(g => g.Key, g => g.First().Model.Id)));
            app.MapGet("/variants/identifiers/{alias}/{identifier}", (string alias, string identifier) => Json(Identify(store, alias, identifier)));
            app.MapPost("/variants/batch/identifiers", async (HttpRequest request) =>
            {
                var batch = await Body<IdentifierBatchModel>(request);
                return Json(batch.Identifiers.Distinct().ToDictionary(i => i, i => Identify(store, batch.IdentifierAlias, i)));
            });

            // globalListValueReferencesOnly is accepted and ignored: the stand-in has no global lists.
            app.MapGet("/variants/{id:int}/attributevalues", (int id) => Json(new { VariantId = id, Found(store.Variants, id, "variant").Values }));
            app.MapPost("/variants/batch/attributevalues", async (HttpRequest request) =>
            {
                var values = await Body<VariantValuesRequestModel>(request);
                var aliases = values.Uids?.Count > 0 ? values.Uids.Select(uid => Found(store.Attributes, uid, "attribute").Alias).ToList() : values.Aliases?.Count > 0 ? values.Aliases : null;
                return Json(values.VariantIds.Select(id => new { VariantId = id, Values = Found(store.Variants, id, "variant").Values.Where(v => aliases == null || aliases.Contains(v.Key)).ToDictionary(v => v.Key, v => v.Value) }));
            });

            app.MapMethods("/variants/{id:int}", new[] { "PATCH" }, async (int id, HttpRequest request) => Update(store, id, await Body<UpdateVariantModel>(request)));
            app.MapMethods("/variants", new[] { "PATCH" }, async (HttpRequest request) =>
            {
                foreach (var batch in await Body<List<BatchUpdateVariantModel>>(request))
                    Update(store, batch.VariantId, batch.UpdateModel);
            });
            app.MapDelete("/variants/{id:int}", (int id) => store.Variants.Remove(Found(store.Variants, id, "variant").Model.Id));
            app.MapDelete("/variants", async (HttpRequest request) =>
            {
                foreach (var id in await Body<List<int>>(request))
                    store.Variants.Remove(Found(store.Variants, id, "variant").Model.Id);
            });

            app.MapGet("/variants/{id:int}/references", (int id) => Json(References(store, id)));
            app.MapPost("/variants/batch/references", async (HttpRequest request) => Json((await Body<List<int>>(request)).Select(id => References(store, id))));

            app.MapGet("/variants/{id:int}/enrichmentinsights", (int id) => Json(Insights(store, id, null)));
            app.MapPost("/variants/batch/enrichmentinsights", async (HttpRequest request) => Json((await Body<List<int>>(request)).SelectMany(id => Insights(store, id, null))));
            app.MapPost("/variants/batch/enrichmentinsights/{uid:guid}", async (Guid uid, HttpRequest request) => Json((await Body<List<int>>(request)).SelectMany(id => Insights(store, id, uid))));
            app.MapMethods("/variants/{id:int}/enrichmentinsights/{uid:guid}/{ignore:bool}", new[] { "PATCH" }, (int id, Guid uid, bool ignore) => Toggle(store, id, uid, ignore));
            app.MapMethods("/variants/batch/enrichmentinsights/{uid:guid}/{ignore:bool}", new[] { "PATCH" }, async (Guid uid, bool ignore, HttpRequest request) =>
            {
                foreach (var id in await Body<List<int>>(request))
                    Toggle(store, id, uid, ignore);
            });
        }

        private static IEnumerable<StoredVariant> Listed(Store store, bool includeArchived)
        {
            return store.Variants.Values.Where(v => includeArchived || !v.Model.IsArchived);
        }

        private static void SetValues(StoredVariant variant, Dictionary<string, object> values)
        {
            foreach (var value in values ?? new Dictionary<string, object>())
                variant.Values[value.Key] = value.Value == null ? JValue.CreateNull() : JToken.FromObject(value.Value);
        }

        private static int? Identify(Store store, string alias, string identifier)
        {
            return store.Variants.Values.FirstOrDefault(v => v.Values.TryGetValue(alias, out var value) && value.ToString() == identifier)?.Model.Id;
        }

        private static void Update(Store store, int id, UpdateVariantModel update)
        {
            var variant = Found(store.Variants, id, "variant").Model;
            if (update.ProductId != null)
            {
                variant.ProductId = Found(store.Products, update.ProductId.Value, "product").Id;
                variant.ProductStructureUid = store.Products[variant.ProductId].ProductStructureUid;
            }
            variant.IsArchived = update.IsArchived ?? variant.IsArchived;
            variant.ArchiveReason = update.ArchiveReason ?? variant.ArchiveReason;
            variant.SortOrder = update.SortOrder ?? variant.SortOrder;
            variant.LastModified = DateTimeOffset.Now;
            SetValues(store.Variants[id], update.Values);
        }

        private static bool Matches(Store store, StoredVariant variant, QueryModel query)
        {
            var results = query is BooleanQueryModel boolean
                ? (boolean.SubQueries ?? new List<QueryModel>()).Select(sub => Matches(store, variant, sub)).ToList()
                : (((SimpleQueryModel)query).Filters ?? new List<FieldFilterModel>()).Select(filter => Matches(store, variant, filter)).ToList();
            return query.BooleanOperator == BooleanOperator.And ? results.All(r => r) : results.Any(r => r);
        }

        private static bool Matches(Store store, StoredVariant variant, FieldFilterModel filter)
        {
            var alias = Found(store.Attributes, Guid.TryParse(filter.FieldUid, out var uid) ? uid : Guid.Empty, "attribute").Alias;
            var wanted = filter.FilterValue == null ? JValue.CreateNull() : JToken.FromObject(filter.FilterValue);
            if (!variant.Values.TryGetValue(alias, out var value))
                return filter.QueryOperator == QueryOperator.NotEquals;

            switch (filter.QueryOperator)
            {
                case QueryOperator.Equals:
                    return JToken.DeepEquals(value, wanted);
                case QueryOperator.NotEquals:
                    return !JToken.DeepEquals(value, wanted);
                case QueryOperator.GreaterThan:
                    return Compare(value, wanted) > 0;
                case QueryOperator.LessThan:
                    return Compare(value, wanted) < 0;
                default:
                    return value is JArray list ? list.Any(item => JToken.DeepEquals(item, wanted)) : value.ToString().Contains(wanted.ToString());
            }
        }

        private static int Compare(JToken value, JToken wanted)
        {
            bool IsNumber(JToken token) => token.Type == JTokenType.Integer || token.Type == JTokenType.Float;
            return IsNumber(value) && IsNumber(wanted) ? ((double)value).CompareTo((double)wanted) : string.CompareOrdinal(value.ToString(), wanted.ToString());
        }

        private static VariantReferences References(Store store, int id)
        {
            return new VariantReferences { VariantId = Found(store.Variants, id, "variant").Model.Id, ReferencingVariants = ReferencingVariants(store, id.ToString()) };
        }

        private static IEnumerable<EntityEnrichmentInsight> Insights(Store store, int id, Guid? only)
        {
            var variant = Found(store.Variants, id, "variant");
            if (only != null && !store.Insights.Any(i => i.Uid == only))
                throw new StubException($"Unknown enrichment insight {only}");

            return store.Insights.Where(i => i.EntityType == EntityType.Variant && (only == null || i.Uid == only)).Select(insight =>
            {
                var required = insight.Setup?.FirstOrDefault(c => c.ConfigurationUid == variant.Model.ProductStructureUid)?.RequiredData;
                var missing = required?.Where(r => !variant.Values.TryGetValue(r.DataReference, out var value) || value.Type == JTokenType.Null).ToList();
                return new EntityEnrichmentInsight
                {
                    EnrichmentInsightSetupUid = insight.Uid,
                    EntityId = id,
                    Completeness = required == null ? (int?)null : required.Count == 0 ? 100 : (required.Count - missing.Count) * 100 / required.Count,
                    MissingData = missing ?? new List<InsightDataReference>(),
                    Ignored = variant.Ignored.Contains(insight.Uid)
                };
            }).ToList();
        }

        private static void Toggle(Store store, int id, Guid uid, bool ignore)
        {
            var variant = Found(store.Variants, id, "variant");
            if (!store.Insights.Any(i => i.Uid == uid))
                throw new StubException($"Unknown enrichment insight {uid}");

            if (ignore)
                variant.Ignored.Add(uid);
            else
                variant.Ignored.Remove(uid);
        }
    }
}
