using System;
using System.Collections.Generic;
using System.Linq;
using Struct.PIM.Api.Models;
using Struct.PIM.Api.Models.EnrichmentInsight;
using Struct.PIM.Api.Models.Shared;
using Struct.PIM.Api.Models.Variant;

namespace Struct.PIM.Api.Client.Endpoints
{
    /// <summary>
    /// Wraps the variant routes of the web service. Every method is a single blocking request
    /// through the shared RequestHandler, so errors and deserialization are handled there, not
    /// here.
    /// </summary>
    public class VariantEndpoint
    {
        private RequestHandler RequestHandler;

        /// <summary>
        /// Internal, so callers outside the library obtain this endpoint from the client that owns
        /// the RequestHandler and cannot construct one themselves.
        /// </summary>
        internal VariantEndpoint(RequestHandler requestHandler)
        {
            RequestHandler = requestHandler;
        }

        /// <summary>
        /// Only the internal IDs of the matching variants come back. Use GetVariants with the list
        /// to load the full models.
        /// </summary>
        public List<int> Search(SearchModel searchModel)
        {
            return RequestHandler.POST<List<int>>("/variants/search", searchModel);
        }

        public List<int> GetVariantIds(bool includeArchived = false)
        {
            // bool.ToString() produces "True" or "False", so the query string carries capitalized
            // values, for example includeArchived=False.
            return RequestHandler.GET<List<int>>("/variants/ids", new Dictionary<string, string> { { "includeArchived", includeArchived.ToString() } });
        }

        public VariantModel GetVariant(int id)
        {
            return RequestHandler.GET<VariantModel>($"/variants/{id}");
        }

        public List<VariantModel> GetVariants(List<int> variantIds)
        {
            return RequestHandler.POST<List<VariantModel>>("/variants/batch", variantIds);
        }

        public VariantsResultSet GetVariants(bool includeArchived = false, int limit = 1000, int? afterId = null)
        {
            // limit is sent as given and is not checked here. With the default, the query is
            // includeArchived=False&limit=1000.
            Dictionary<string, string> parameters = new Dictionary<string, string> { { "includeArchived", includeArchived.ToString() }, { "limit", limit.ToString() } };

            // afterId is left out of the query entirely when null, rather than being sent as an
            // empty value. Pass an ID only to continue after that variant.
            if (afterId != null)
                parameters.Add("afterId", afterId.ToString());

            return RequestHandler.GET<VariantsResultSet>("/variants", parameters);
        }

        /// <summary>
        /// The response maps each external identifier under the given alias to an internal ID. The
        /// alias is appended to the path as given.
        /// </summary>
        public Dictionary<string, int> GetInternalIdMap(string identifierAlias)
        {
            return RequestHandler.GET<Dictionary<string, int>>("/variants/identifiers/" + identifierAlias);
        }

        /// <summary>
        /// Returns the internal ID for a variant given its external identifier
        /// </summary>
        /// <param name="identifierAlias">The identifier alias to use</param>
        /// <param name="identifier">The identifier of a variant</param>
        /// <returns>The internal ID of the variant, or null if not found</returns>
        public int? GetInternalId(string identifierAlias, string identifier)
        {
            // Identifiers that cannot be placed in a URL path are looked up through the batch POST
            // body instead. FirstOrDefault on the values returns null both when the map is empty
            // and when the identifier was not found, which keeps the same "null if not found"
            // contract as the GET path.
            if (identifier.IsIdentifierInvalidForUrl())
                return GetInternalIdMap(identifierAlias, new List<string> { identifier }).Values.FirstOrDefault();

            // Escaped so the identifier forms a single path segment after the alias, for example
            // /variants/identifiers/sku/AB%20100 for "AB 100".
            return RequestHandler.GET<int?>("/variants/identifiers/" + identifierAlias + "/" + Uri.EscapeUriString(identifier));
        }

        /// <summary>
        /// Takes a list of external IDs and returns a dictionary of IDs to internal IDs for variants. 
        /// Any IDs that are not found will have a null value in the dictionary
        /// </summary>
        /// <param name="identifierAlias">Identifier alias to use</param>
        /// <param name="identifiers">List of external identifiers</param>
        /// <returns>A dictionary of internal IDs mapped to their respective external identifier</returns>
        public Dictionary<string, int?> GetInternalIdMap(string identifierAlias, List<string> identifiers)
        {
            // Keys in the returned dictionary are the external identifiers that were sent, and
            // values are internal IDs. The values are int?, so unknown identifiers can be kept
            // with null instead of failing the whole batch.
            return RequestHandler.POST<Dictionary<string, int?>>("/variants/batch/identifiers", new IdentifierBatchModel() { IdentifierAlias = identifierAlias, Identifiers = identifiers });
        }

        /// <summary>
        /// Get all attribute values for a variant.
        /// 
        /// This method returns object values. This may cause unboxing on value types. If you wish to avoid unboxing you could instead use the variant type defined in the generic method call.
        /// </summary>
        /// <param name="variantId">The ID of the variant to retrieve</param>
        /// <returns>VariantAttributeValues</returns>
        public VariantAttributeValuesModel GetVariantAttributeValues(int variantId)
        {
            // Without the query flag, the server applies its own default for global list values.
            return RequestHandler.GET<VariantAttributeValuesModel>($"/variants/{variantId}/attributevalues");
        }

        /// <summary>
        /// Get all attribute values for a variant.
        /// 
        /// This method returns object values. This may cause unboxing on value types. If you wish to avoid unboxing you could instead use the variant type defined in the generic method call.
        /// </summary>
        /// <param name="variantId">The ID of the variant to retrieve</param>
        /// <param name="globalListValueReferencesOnly">Whether or not to return references only for global lists</param>
        /// <returns>VariantAttributeValues</returns>
        public VariantAttributeValuesModel GetVariantAttributeValues(int variantId, bool globalListValueReferencesOnly)
        {
            // The flag is concatenated into the query as "True" or "False", for example
            // ?globalListValueReferencesOnly=True.
            return RequestHandler.GET<VariantAttributeValuesModel>($"/variants/{variantId}/attributevalues?globalListValueReferencesOnly=" + globalListValueReferencesOnly.ToString());
        }

        /// <summary>
        /// Get all attribute values for a variant.
        /// 
        /// This method allows you to define a specific type to retrieve all attribute values as. This saves from unboxing 
        /// value types such as dates. If using values of multiple backing types consider using the default GetVariantAttributeValues method. 
        /// </summary>
        /// <typeparam name="T">Specific VariantAttributeValue type to return</typeparam>
        /// <param name="variantId">The ID of the variant to retrieve</param>
        /// <returns>VariantAttributeValues</returns>
        public VariantAttributeValuesModel<T> GetVariantAttributeValues<T>(int variantId)
        {
            // Same route as the non-generic overload. Only the deserialization target differs, so
            // every value must be readable as T.
            return RequestHandler.GET<VariantAttributeValuesModel<T>>($"/variants/{variantId}/attributevalues");
        }

        /// <summary>
        /// Get all attribute values for a variant.
        /// 
        /// This method allows you to define a specific type to retrieve all attribute values as. This saves from unboxing 
        /// value types such as dates. If using values of multiple backing types consider using the default GetVariantAttributeValues method. 
        /// </summary>
        /// <typeparam name="T">Specific VariantAttributeValue type to return</typeparam>
        /// <param name="variantId">The ID of the variant to retrieve</param>
        /// <param name="globalListValueReferencesOnly">Whether or not to return references only for global lists</param>
        /// <returns>VariantAttributeValues</returns>
        public VariantAttributeValuesModel<T> GetVariantAttributeValues<T>(int variantId, bool globalListValueReferencesOnly)
        {
            // Same request as the non-generic overload with the flag, deserialized into T-typed
            // values.
            return RequestHandler.GET<VariantAttributeValuesModel<T>>($"/variants/{variantId}/attributevalues?globalListValueReferencesOnly=" + globalListValueReferencesOnly.ToString());
        }

        /// <summary>
        /// Gets attribute values for a list of variants
        /// 
        /// This method returns object values. This may cause unboxing on value types. If you wish to avoid unboxing you could instead use the variant type defined in the generic method call.
        /// </summary>
        /// <param name="requestModel"></param>
        /// <returns>List of VariantAttributeValues</returns>
        public List<VariantAttributeValuesModel> GetVariantAttributeValues(VariantValuesRequestModel requestModel)
        {
            // One POST returns values for all variants described by requestModel, as a list rather
            // than a dictionary.
            return RequestHandler.POST<List<VariantAttributeValuesModel>>("/variants/batch/attributevalues", requestModel);
        }

        /// <summary>
        /// Gets attribute values for a list of variants
        /// 
        /// This method allows you to define a specific type to retrieve all attribute values as. This saves from unboxing 
        /// value types such as dates. If using values of multiple backing types consider using the default GetVariantAttributeValues method. 
        /// </summary>
        /// <typeparam name="T">Specific VariantAttributeValue type to return</typeparam>
        /// <param name="requestModel"></param>
        /// <returns>List of VariantAttributeValues</returns>
        public List<VariantAttributeValuesModel<T>> GetVariantAttributeValues<T>(VariantValuesRequestModel requestModel)
        {
            // Same route and body as the non-generic batch call. Only the element type of the
            // values differs.
            return RequestHandler.POST<List<VariantAttributeValuesModel<T>>>("/variants/batch/attributevalues", requestModel);
        }

        /// <summary>
        /// Create a new variant
        /// 
        /// This method allows you to send values using object. This may cause boxing on value types. If you wish to avoid this you can use the specific variant type and the specific generic method
        /// </summary>
        /// <param name="variant"></param>
        /// <returns>The ID of the created variant</returns>
        public int CreateVariant(CreateVariantModel variant)
        {
            // Sent through the batch route as a one-item list. First() throws
            // InvalidOperationException if the server returns an empty list, so a missing ID
            // surfaces as an exception rather than as 0.
            return CreateVariants(new List<CreateVariantModel>() { variant }).First();
        }

        /// <summary>
        /// Create a collection of new variants
        /// 
        /// This method allows you to send values using object. This may cause boxing on value types. If you wish to avoid this you can use the specific variant type and the specific generic method
        /// </summary>
        /// <param name="variants"></param>
        /// <returns></returns>
        public List<int> CreateVariants(List<CreateVariantModel> variants)
        {
            // The returned IDs are whatever list the server sends back for the posted variants.
            return RequestHandler.POST<List<int>>("/variants", variants);
        }

        /// <summary>
        /// Create a new variant.
        ///
        /// This method allows you to define a specific type to send values as. This saves from boxing 
        /// value types such as dates. If sending values of multiple backing types consider using the default CreateVariant method.
        /// </summary>
        /// <typeparam name="T">Specific AttributeValue type to use (if provided)</typeparam>
        /// <param name="variant"></param>
        /// <returns>The ID of the created variant</returns>
        public int CreateVariant<T>(CreateVariantModel<T> variant)
        {
            // Same one-item batch pattern as the non-generic overload, with the same exception on
            // an empty result.
            return CreateVariants<T>(new List<CreateVariantModel<T>> { variant }).First();
        }

        /// <summary>
        /// Create a new collection of variants.
        ///
        /// This method allows you to define a specific type to send values as. This saves from boxing 
        /// value types such as dates. If sending values of multiple backing types consider using the default CreateVariants method.
        /// </summary>
        /// <typeparam name="T">Specific AttributeValue type to use (if provided)</typeparam>
        /// <param name="variants"></param>
        /// <returns></returns>
        public List<int> CreateVariants<T>(List<CreateVariantModel<T>> variants)
        {
            // Shares the route with the non-generic overload. Only the serialized value type
            // differs.
            return RequestHandler.POST<List<int>>("/variants", variants);
        }

        /// <summary>
        /// Updates an existing variant.
        /// </summary>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        public void UpdateVariant(int id, UpdateVariantModel updateModel)
        {
            // PATCH is used, so the update goes to the variant identified by id in the path.
            RequestHandler.PATCH($"/variants/{id}", updateModel);
        }

        /// <summary>
        /// Updates an existing variant.
        /// 
        /// This method allows you to define a specific attribute value type to use. This saves from boxing 
        /// value types such as dates. If using values of multiple backing types consider using the default UpdateVariant method. 
        /// </summary>
        /// <typeparam name="T">Specific AttributeValue type to use (if provided)</typeparam>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        public void UpdateVariant<T>(int id, UpdateVariantModel<T> updateModel)
        {
            // Same route as the non-generic overload, with T-typed values in the body.
            RequestHandler.PATCH($"/variants/{id}", updateModel);
        }

        /// <summary>
        /// Updates a collection of existing variants.
        /// </summary>
        /// <param name="updateModels"></param>
        public void UpdateVariants(Dictionary<int, UpdateVariantModel> updateModels)
        {
            // Dictionary keys are unique, so each variant ID appears at most once in the batch.
            // The key becomes VariantId and the value becomes the update for that variant.
            var requestModels = updateModels.Select(x => new BatchUpdateVariantModel { VariantId = x.Key, UpdateModel = x.Value });
            RequestHandler.PATCH("/variants", requestModels);
        }

        /// <summary>
        /// Updates a collection of existing variants.
        /// 
        /// This method allows you to define a specific attribute value type to use. This saves from boxing 
        /// value types such as dates. If using values of multiple backing types consider using the default UpdateVariants method. 
        /// </summary>
        /// <typeparam name="T">Specific AttributeValue type to use (if provided)</typeparam>
        /// <param name="updateModels"></param>
        /// <returns></returns>
        public void UpdateVariants<T>(Dictionary<int, UpdateVariantModel<T>> updateModels)
        {
            // Same shaping as the non-generic overload, using the generic batch model so values
            // stay typed as T.
            var requestModels = updateModels.Select(x => new BatchUpdateVariantModel<T> { VariantId = x.Key, UpdateModel = x.Value });
            RequestHandler.PATCH("/variants", requestModels);
        }

        /// <summary>
        /// Deletes the given variant
        /// </summary>
        /// <param name="id"></param>
        public void DeleteVariant(int id)
        {
            // Deletes one variant by ID in the path. Nothing is returned.
            RequestHandler.DELETE($"/variants/{id}");
        }

        /// <summary>
        /// Deletes the given variants
        /// </summary>
        /// <param name="ids"></param>
        public void DeleteVariants(List<int> ids)
        {
            // The IDs travel in the request body of a DELETE on the collection route, not in the
            // path.
            RequestHandler.DELETE("/variants", ids);
        }

        /// <summary>
        /// Gets references to the given entity, including dependent families, categories, and child variants in hierarchies.
        /// </summary>
        /// <param name="variantId"></param>
        /// <returns></returns>
        public VariantReferences GetVariantReferences(int variantId)
        {
            // Single-variant form. The batch overload returns one VariantReferences per requested
            // ID in a list.
            return RequestHandler.GET<VariantReferences>($"/variants/{variantId}/references");
        }

        /// <summary>
        /// Gets references to the given entities, including dependent families, categories, and child variants in hierarchies.
        /// </summary>
        /// <param name="variantIds"></param>
        /// <returns></returns>
        public List<VariantReferences> GetVariantReferences(List<int> variantIds)
        {
            // POST is used so the ID list can be sent as a body.
            return RequestHandler.POST<List<VariantReferences>>("/variants/batch/references", variantIds);
        }

        // Enrichment Insights

        /// <summary>
        /// Gets the enrichment insights for the given variant.
        /// </summary>
        /// <param name="variantId"></param>
        /// <returns></returns>
        public List<EntityEnrichmentInsight> GetEnrichmentInsights(int variantId)
        {
            // Returns every insight recorded for the variant as a list.
            return RequestHandler.GET<List<EntityEnrichmentInsight>>($"/variants/{variantId}/enrichmentinsights");
        }

        /// <summary>
        /// Gets the enrichment insights for the given variant(s).
        /// </summary>
        /// <param name="variantIds"></param>
        /// <returns></returns>
        public List<EntityEnrichmentInsight> GetEnrichmentInsights(List<int> variantIds)
        {
            // Batch form. Insights for all requested variants come back in one flat list of
            // EntityEnrichmentInsight, not grouped per variant.
            return RequestHandler.POST<List<EntityEnrichmentInsight>>($"/variants/batch/enrichmentinsights", variantIds);
        }

        /// <summary>
        /// Gets the enrichment insights for the given variant(s) and enrichment insight type.
        /// </summary>
        /// <param name="variantIds"></param>
        /// <param name="enrichmentInsightUid"></param>
        /// <returns></returns>
        public List<EntityEnrichmentInsight> GetEnrichmentInsights(List<int> variantIds, Guid enrichmentInsightUid)
        {
            // The Guid is formatted with its default hyphenated form in the path, which limits the
            // result to that one insight type.
            return RequestHandler.POST<List<EntityEnrichmentInsight>>($"/variants/batch/enrichmentinsights/{enrichmentInsightUid}", variantIds);
        }

        /// <summary>
        /// Toggles the given enrichment insight for a variant.
        /// </summary>
        /// <param name="variantId"></param>
        /// <param name="enrichmentInsightUid"></param>
        /// <param name="ignore"></param>
        public void ToggleEnrichmentInsight(int variantId, Guid enrichmentInsightUid, bool ignore)
        {
            // ignore becomes a path segment of "True" or "False", so the same route both sets and
            // clears the ignore state.
            RequestHandler.PATCH($"/variants/{variantId}/enrichmentinsights/{enrichmentInsightUid}/{ignore}");
        }

        /// <summary>
        /// Toggles the given enrichment insight for the given variants.
        /// </summary>
        /// <param name="variantIds"></param>
        /// <param name="enrichmentInsightUid"></param>
        /// <param name="ignore"></param>
        public void ToggleEnrichmentInsight(List<int> variantIds, Guid enrichmentInsightUid, bool ignore)
        {
            // Batch form of the toggle. The same Guid and ignore segment apply to every ID in the
            // body.
            RequestHandler.PATCH($"/variants/batch/enrichmentinsights/{enrichmentInsightUid}/{ignore}", variantIds);
        }
    }
}
