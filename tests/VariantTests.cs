/*
 * Checks the variant calls of the client: creation, typed and untyped value reads, paging, search,
 * identifier lookup, updates, archiving, deletion, references, enrichment insights and error
 * mapping. All tests share one service through the class fixture, so variants pile up across
 * tests. Each test therefore makes its own variants through Create with a unique SKU and asserts
 * on those ids only. Products 1 and 2, their structures and the insight setup come from seed.json.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Struct.PIM.Api.Client;
using Attribute = Struct.PIM.Api.Models.Attribute.Attribute;
using Struct.PIM.Api.Models.Shared;
using Struct.PIM.Api.Models.Variant;
using Xunit;

namespace Struct.PIM.Api.Tests
{
    public class VariantTests : IClassFixture<StandIn>
    {
        /// <summary>
        /// Typed view of a variant's values: properties are matched to attribute aliases, so SKU
        /// and Name read the values stored under those aliases.
        /// </summary>
        public class Hammer
        {
            public string SKU { get; set; }
            public List<LocalizedData<string>> Name { get; set; }
        }

        private readonly StandIn standIn;
        private readonly StructPIMApiClient client;

        public VariantTests(StandIn standIn)
        {
            this.standIn = standIn;
            client = standIn.Client;
        }

        /// <summary>
        /// Writes SKU into the given dictionary, replacing any SKU already there, and creates the
        /// variant under productId (1 by default).
        /// </summary>
        private int Create(string sku, int productId = 1, Dictionary<string, object> values = null)
        {
            values = values ?? new Dictionary<string, object>();
            values["SKU"] = sku;
            return client.Variants.CreateVariant(new CreateVariantModel { ProductId = productId, Values = values });
        }

        [Fact]
        public void CreatedVariantsReadBack()
        {
            var id = Create("create-1", 2);
            var typedId = client.Variants.CreateVariant(new CreateVariantModel<Hammer> { ProductId = 1, Values = new Hammer { SKU = "create-2", Name = new LocalizedDataBuilder<string>().Set("en-GB", "Hammer").Result() } });

            var variant = client.Variants.GetVariant(id);
            Assert.Equal(2, variant.ProductId);
            // Product 2 is expected to have a structure other than StandIn.Structure, which
            // product 1 has, as the last check confirms.
            Assert.NotEqual(StandIn.Structure, variant.ProductStructureUid);
            Assert.Equal(new[] { id, typedId }, client.Variants.GetVariants(new List<int> { id, typedId }).Select(v => v.Id));
            Assert.Equal("Hammer", client.Variants.GetVariantAttributeValues<Hammer>(typedId).Values.Name.Single().Data);
            Assert.Equal(StandIn.Structure, client.Variants.GetVariant(typedId).ProductStructureUid);
        }

        [Fact]
        public void VariantsArePagedInIdOrder()
        {
            var ids = new[] { Create("page-1"), Create("page-2"), Create("page-3") };

            // Starting after ids[0] - 1 makes the first page begin at ids[0]. The Remaining counts
            // of 1 and then 0 hold only if ids are handed out in ascending order, so that these
            // three are the last variants in the service.
            var first = client.Variants.GetVariants(limit: 2, afterId: ids[0] - 1);
            Assert.Equal(new[] { ids[0], ids[1] }, first.Variants.Select(v => v.Id));
            Assert.Equal(1, first.Remaining);
            var second = client.Variants.GetVariants(limit: 2, afterId: first.LastId);
            Assert.Equal(new[] { ids[2] }, second.Variants.Select(v => v.Id));
            Assert.Equal(0, second.Remaining);
        }

        [Fact]
        public void SearchCombinesSubQueries()
        {
            var weight = new Attribute { Uid = Guid.NewGuid(), Alias = "Weight" };
            var colour = new Attribute { Uid = Guid.NewGuid(), Alias = "Colour" };
            client.Attributes.CreateAttribute(weight);
            client.Attributes.CreateAttribute(colour);
            var heavyRed = Create("search-1", values: new Dictionary<string, object> { { "Weight", 900 }, { "Colour", "red" } });
            var lightRed = Create("search-2", values: new Dictionary<string, object> { { "Weight", 300 }, { "Colour", "red" } });
            var heavyBlue = Create("search-3", values: new Dictionary<string, object> { { "Weight", 800 }, { "Colour", "blue" } });

            SimpleQueryModel Filter(Attribute attribute, QueryOperator queryOperator, object value) =>
                new SimpleQueryModel { Filters = new List<FieldFilterModel> { new FieldFilterModel { FieldUid = attribute.Uid.ToString(), QueryOperator = queryOperator, FilterValue = value } } };
            // The query asks for Weight over 500 and Colour red. With And, only heavyRed (900,
            // red) matches. With Or, lightRed also matches on colour and heavyBlue (800) on
            // weight, and the results are expected in id order.
            var query = new BooleanQueryModel { BooleanOperator = BooleanOperator.And, SubQueries = new List<QueryModel> { Filter(weight, QueryOperator.GreaterThan, 500), Filter(colour, QueryOperator.Equals, "red") } };

            Assert.Equal(new List<int> { heavyRed }, client.Variants.Search(new SearchModel { QueryModel = query }));
            query.BooleanOperator = BooleanOperator.Or;
            Assert.Equal(new List<int> { heavyRed, lightRed, heavyBlue }, client.Variants.Search(new SearchModel { QueryModel = query }));
        }

        [Fact]
        public void IdentifiersFindVariants()
        {
            // Values with a space and a dot check that identifier values reach the service
            // unchanged.
            var id = Create("AB 100");
            var file = Create("hammer.cs");

            Assert.Equal(id, client.Variants.GetInternalId("SKU", "AB 100"));
            Assert.Equal(file, client.Variants.GetInternalId("SKU", "hammer.cs"));
            Assert.Null(client.Variants.GetInternalId("SKU", "no such sku"));
            // An unknown value stays in the map as a key with a null id instead of being left out.
            Assert.Null(client.Variants.GetInternalIdMap("SKU", new List<string> { "unknown" })["unknown"]);
            Assert.Equal(id, client.Variants.GetInternalIdMap("SKU")["AB 100"]);
        }

        [Fact]
        public void AttributeValuesAreReadOneBatchAndTyped()
        {
            var id = Create("values-1", values: new Dictionary<string, object> { { "Name", new LocalizedDataBuilder<string>().Set("en-GB", "Saw").Result() } });

            Assert.Equal("values-1", client.Variants.GetVariantAttributeValues(id, true).Values["SKU"]);
            Assert.Equal("Saw", client.Variants.GetVariantAttributeValues<Hammer>(id).Values.Name[0].Data);
            // Aliases limits the returned values to SKU, even though the variant also holds Name.
            var batch = client.Variants.GetVariantAttributeValues(new VariantValuesRequestModel { VariantIds = new List<int> { id }, Aliases = new List<string> { "SKU" } });
            Assert.Equal(new[] { "SKU" }, batch.Single().Values.Keys);
            Assert.Equal("values-1", client.Variants.GetVariantAttributeValues<Hammer>(new VariantValuesRequestModel { VariantIds = new List<int> { id } }).Single().Values.SKU);
        }

        [Fact]
        public void UpdatesApplyAndArchivingHidesVariants()
        {
            var id = Create("update-1");
            var other = Create("update-2");

            // Update values merge into the stored ones: Colour is added after SKU rather than
            // replacing it.
            client.Variants.UpdateVariant(id, new UpdateVariantModel { SortOrder = 5, Values = new Dictionary<string, object> { { "Colour", "green" } } });
            // Archiving hides the variant from GetVariantIds(), but GetVariantIds(true) still
            // lists it.
            client.Variants.UpdateVariants(new Dictionary<int, UpdateVariantModel> { { other, new UpdateVariantModel { IsArchived = true } } });

            Assert.Equal(5, client.Variants.GetVariant(id).SortOrder);
            Assert.Equal(new[] { "SKU", "Colour" }, client.Variants.GetVariantAttributeValues(id).Values.Keys);
            Assert.DoesNotContain(other, client.Variants.GetVariantIds());
            Assert.Contains(other, client.Variants.GetVariantIds(true));
        }

        [Fact]
        public void DeletedVariantsAreGone()
        {
            var one = Create("delete-1");
            var two = Create("delete-2");

            client.Variants.DeleteVariant(one);
            client.Variants.DeleteVariants(new List<int> { two });

            Assert.DoesNotContain(one, client.Variants.GetVariantIds(true));
            Assert.DoesNotContain(two, client.Variants.GetVariantIds(true));
        }

        [Fact]
        public void ReferencesListVariantsHoldingTheId()
        {
            var target = Create("reference-1");
            // The target's id sits as an int in a list value; it counts as held because the
            // service compares each item's text with the id.
            var holder = Create("reference-2", values: new Dictionary<string, object> { { "Accessories", new List<int> { target } } });

            Assert.Equal(holder, client.Variants.GetVariantReferences(target).ReferencingVariants.Single().EntityId);
            // Nothing holds the holder's own id, so its reference list is empty.
            Assert.Empty(client.Variants.GetVariantReferences(new List<int> { holder }).Single().ReferencingVariants);
        }

        [Fact]
        public void InsightsMeasureCompletenessAndToggle()
        {
            var half = Create("insight-1");
            var other = Create("insight-2", 2);

            var insight = client.Variants.GetEnrichmentInsights(half).Single();
            // With only SKU set, the test expects half of the required data to be present and Name
            // to be the only missing reference.
            Assert.Equal(50, insight.Completeness);
            Assert.Equal("Name", insight.MissingData.Single().DataReference);
            // Product 2's structure is expected to match no configuration of the setup, which
            // leaves Completeness null.
            Assert.Null(client.Variants.GetEnrichmentInsights(new List<int> { other }).Single().Completeness);

            client.Variants.ToggleEnrichmentInsight(half, StandIn.Insight, true);
            client.Variants.ToggleEnrichmentInsight(new List<int> { other }, StandIn.Insight, true);
            // The last toggle wins: other was marked ignored through the list call and then
            // cleared, so the result is true for half and false for other.
            client.Variants.ToggleEnrichmentInsight(other, StandIn.Insight, false);
            Assert.Equal(new[] { true, false }, client.Variants.GetEnrichmentInsights(new List<int> { half, other }, StandIn.Insight).Select(i => i.Ignored));
        }

        [Fact]
        public void UnknownVariantGivesTheServiceMessage()
        {
            var error = Assert.Throws<InvalidOperationException>(() => client.Variants.UpdateVariant(999999, new UpdateVariantModel { SortOrder = 1 }));
            // The service's error message reaches the exception unchanged, in the Unknown {what}
            // {key} form.
            Assert.Equal("Unknown variant 999999", error.Message);
        }

        [Fact]
        public void WrongKeyIsUnauthorized()
        {
            // A key that differs from the one the service started with gets 401, which the client
            // is expected to raise as UnauthorizedAccessException.
            Assert.Throws<UnauthorizedAccessException>(() => new StructPIMApiClient(standIn.Url, "wrong").Variants.GetVariantIds());
        }
    }
}
