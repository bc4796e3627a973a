/*
 * A thin client for a JSON-over-HTTP API. Each public method packs its arguments into a payload
 * and passes it to one of three private transports: an anonymous object, a list, or query-string
 * pairs. GetObject sends a GET with a URL-encoded query string and deserializes the JSON reply
 * into the requested type. GetObjectUsingPost serializes the payload as the request body and
 * deserializes the reply. PostObject sends a body plus optional query pairs, discards the reply
 * and throws on a non-200 success status. The base URL, key, timeout and client version are set
 * once in the constructor and are only read afterwards, and each call builds a fresh
 * HttpWebRequest. HandleException turns 401 and 400 responses into other exception types.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

using Newtonsoft.Json;

using Struct.PIM.Api.Client.Entity;
using Struct.PIM.Api.Client.Entity.Attributes;
using System.Net;
using Attribute = Struct.PIM.Api.Client.Entity.Attributes.Attribute;

namespace Struct.PIM.Api.Client
{
    public class PIMApiFacade
    {
        /// <summary>
        /// Every request URL is this string concatenated with a route constant. The routes all
        /// start with "/", so a base URL ending in "/" produces "//" in the request path.
        /// </summary>
        string _baseUrl;
        /// <summary>
        /// Copied into HttpWebRequest.Timeout on every request, in milliseconds. The constructor
        /// default of 600000 is ten minutes.
        /// </summary>
        int _timeoutInMilliseconds;
        /// <summary>
        /// Sent on every request as the header value "ApiKey " followed by this key.
        /// </summary>
        string _apiKey;

        /// <summary>
        /// Each route constant is appended verbatim to _baseUrl. The string value, not the
        /// constant's name, is what the server receives, so editing the text changes which endpoint
        /// is called.
        /// </summary>
        private const string _createOrUpdateProductsRoute = "/CreateOrUpdateProducts";
        private const string _deleteProductsRoute = "/DeleteProducts";

        private const string _createOrUpdateVariantsRoute = "/CreateOrUpdateVariants";
        private const string _updateVariantsRoute = "/UpdateVariants";
        private const string _deleteVariantsRoute = "/DeleteVariants";

        private const string _createOrUpdateProductGroupsRoute = "/CreateOrUpdateProductGroups";
        private const string _deleteProductGroupsRoute = "/DeleteProductGroups";
        private const string _deleteProductGroupsNotInListRoute = "/DeleteProductGroupsNotInList";

        private const string _createOrUpdateGlobalListValuesRoute = "/CreateOrUpdateGlobalListValues";
        private const string _deleteGlobalListValuesRoute = "/DeleteGlobalListValues";

        private const string _getProducts = "/GetProducts";
        private const string _getInternalProductIdToExternalRefMap = "/GetInternalProductIdToExternalRefMap";

        private const string _getVariants = "/GetVariants";
        private const string _getVariantIdsByProductIds = "/GetVariantIdsByProductIds";
        private const string _getVariantIdsForProduct = "/GetVariantIdsForProduct";
        private const string _getInternalVariantIdToExternalRefMap = "/GetInternalVariantIdToExternalRefMap";

        private const string _getCompleteProductHiearchyByAlias = "/GetCompleteProductHiearchyByAlias";

        private const string _getInternalProductGroupIdToExternalRefMap = "/GetInternalProductGroupIdToExternalRefMap";

        private const string _getGlobalListValuesByGlobalListId = "/GetGlobalListValuesByGlobalListId";
        private const string _getGlobalListValuesByGlobalListAlias = "/GetGlobalListValuesByGlobalListAlias";

        private const string _getProductGroupIds = "/GetProductGroupIds";
        private const string _getProductGroupsByIds = "/GetProductGroupsByIds";
        private const string _getProductGroupsByAliases = "/GetProductGroupsByAliases";
        private const string _getProductGroupsByParentId = "/GetProductGroupsByParentId";

        /// <summary>
        /// These two constants differ by one letter. The plural one is used by a POST with a list
        /// of ids, and the singular one by a GET with a single "id" query parameter.
        /// </summary>
        private const string _getProductIdsByProductGroupsIds = "/GetProductIdsByProductGroupIds";
        private const string _getProductIdsByProductGroupsId = "/GetProductIdsByProductGroupId";
        private const string _getProductGroupIdsByParentIds = "/GetProductGroupIdsByParentIds";

        private const string _getCompleteProductHierarchies = "/GetCompleteProductHierarchies";
        private const string _getCompleteProductHierarchiesNested = "/GetCompleteProductHierarchiesNested";
        /// <summary>
        /// The value spells "Hiearchy" as shown and is sent exactly like this, so it must keep this
        /// spelling to reach the same endpoint.
        /// </summary>
        private const string _getAllHierarchyNodes = "/GetAllHiearchyNodes";

        private const string _getLanguages = "/GetLanguages";
        private const string _getProductIds = "/GetProductIds";
        private const string _getVariantIds = "/GetVariantIds";
        private const string _getUpdatedProductIds = "/GetUpdatedProductIds";
        private const string _getUpdatedVariantIds = "/GetUpdatedVariantIds";
        private const string _getVariantsWithAssociatedProducts = "/GetVariantsWithAssociatedProducts";
        /// <summary>
        /// The route text ("GetProductAndVariantClasses") differs from the constant's name, and the
        /// route text is what gets requested.
        /// </summary>
        private const string _getProductVariantClasses = "/GetProductAndVariantClasses";
        private const string _getConfigurationAliasByProductExternalRef = "/GetConfigurationAliasByProductExternalRef";
        private const string _getConfigurationAliasByVariantExternalRef = "/GetConfigurationAliasByVariantExternalRef";

        private const string _getCollectionByUid = "/GetCollectionByUid";
        private const string _getCollectionByAlias = "/GetCollectionByAlias";
        private const string _getCollections = "/GetCollections";
        private const string _getCollectionsByUids = "/GetCollectionsByUids";
        private const string _getCollectionsByAliases = "/GetCollectionsByAliases";

        private const string _getCollectionItemsByCollectionUid = "/GetCollectionItemsByCollectionUid";
        private const string _getCollectionItemsByCollectionAlias = "/GetCollectionItemsByCollectionAlias";
        private const string _getCollectionItemsByCollectionUids = "/GetCollectionItemsByCollectionUids";
        private const string _getCollectionItemsByCollectionAliases = "/GetCollectionItemsByCollectionAliases";
        private const string _getCollectionFolders = "/GetCollectionFolders";

        private const string _getProductConfigurationAttributes = "/GetProductConfigurationAttributes";
        private const string _getSpecificationAttributes = "/GetSpecificationAttributes";
        private const string _getProductGroupAttributes = "/GetProductGroupAttributes";
        private const string _getGlobalListAttributes = "/GetGlobalListAttributes";

        private const string _createAttributes = "/CreateAttributes";
        private const string _updateAttributes = "/UpdateAttributes";
        private const string _deleteAttributes = "/DeleteAttributes";

        private const string _getAttributeGroups = "/GetAttributeGroups";

        private const string _createAttributeGroups = "/CreateAttributeGroups";
        private const string _updateAttributeGroups = "/UpdateAttributeGroups";
        private const string _deleteAttributeGroups = "/DeleteAttributeGroups";

        private const string _getGlobalLists = "/GetGlobalLists";
        private const string _createGlobalList = "/CreateGlobalList";
        private const string _updateGlobalList = "/UpdateGlobalList";
        private const string _deleteGlobalList = "/DeleteGlobalList";

        private const string _getGlobalListFolders = "/GetGlobalListFolders";
        private const string _createGlobalListFolder = "/CreateGlobalListFolder";
        private const string _updateGlobalListFolder = "/UpdateGlobalListFolder";
        private const string _deleteGlobalListFolder = "/DeleteGlobalListFolder";

        private const string _setAttributesOnProductGroups = "/SetAttributesOnProductGroups";
        private const string _removeAttributesFromProductGroup = "/RemoveAttributesFromProductGroup";

        private const string _getVersion = "/GetVersion";

        /// <summary>
        /// Overwritten in the constructor and then sent as the ClientVersion header on every
        /// request, so the empty initial value never reaches the server.
        /// </summary>
        private string _clientDllVersion = "";

        /// <summary>
        /// Only stores the settings and does no network call or validation, so a bad URL or key
        /// first shows up on the first request.
        /// </summary>
        public PIMApiFacade(string baseUrl, string apiKey, int timeoutInMilliseconds = 600000)
        {
            _baseUrl = baseUrl;
            _timeoutInMilliseconds = timeoutInMilliseconds;
            _apiKey = apiKey;

            _clientDllVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public void CreateAttributes(
            List<Attribute> attributes,
            AttributeAffiliation affiliation)
        {
            // The anonymous object's member names become the JSON property names, giving a body of
            // {"attributes":[...],"affiliation":...}. Renaming either local changes the wire
            // format.
            this.PostObject(new { attributes, affiliation, }, _createAttributes);
        }

        public void UpdateAttributes(List<Attribute> attributes)
        {
            // Unlike CreateAttributes, the list is sent as a bare JSON array with no wrapping
            // object.
            this.PostObject(attributes, _updateAttributes);
        }

        public void DeleteAttributes(List<Guid> attributeUids)
        {
            this.PostObject(attributeUids, _deleteAttributes);
        }

        public void SetProductGroupAttributes(List<AttributeAttachment> attributeAttachments)
        {
            this.PostObject(attributeAttachments, _setAttributesOnProductGroups);
        }

        public void RemoveProductGroupAttributes(int productGroupId, List<Guid> attributeUids)
        {
            // Sent as {"productGroupId":n,"attributeUids":[...]}, so the parameter names are part
            // of the request contract.
            this.PostObject(new { productGroupId, attributeUids }, _removeAttributesFromProductGroup);
        }

        public Dictionary<string, int> CreateAttributeGroups(List<AttributeGroup> attributeGroups)
        {
            // The dictionary is whatever JSON object the server returns. Its keys and values are
            // not interpreted here.
            return this.GetObjectUsingPost<Dictionary<string, int>>(attributeGroups, _createAttributeGroups);
        }

        public void UpdateAttributeGroups(List<AttributeGroup> attributeGroups)
        {
            this.PostObject(attributeGroups, _updateAttributeGroups);
        }

        public void DeleteAttributeGroups(List<int> attributeGroupIds)
        {
            this.PostObject(attributeGroupIds, _deleteAttributeGroups);
        }

        public int CreateGlobalList(GlobalList globalList)
        {
            return this.GetObjectUsingPost<int>(globalList, _createGlobalList);
        }

        public void UpdateGlobalList(GlobalList globalList)
        {
            this.PostObject(globalList, _updateGlobalList);
        }

        public void DeleteGlobalList(int globalListId)
        {
            // No body is written because PostObject skips serialization for null. The id goes in
            // the query string instead: an id of 42 gives ".../DeleteGlobalList?id=42".
            this.PostObject(null, _deleteGlobalList, new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("id", globalListId.ToString()) });
        }

        public void CreateGlobalListFolder(GlobalListFolder globalListFolder)
        {
            this.PostObject(globalListFolder, _createGlobalListFolder);
        }

        public void UpdateGlobalListFolder(GlobalListFolder globalListFolder)
        {
            this.PostObject(globalListFolder, _updateGlobalListFolder);
        }

        public void DeleteGlobalListFolder(Guid globalListFolderUid)
        {
            // Guid.ToString() uses the default hyphenated 36-character form, which is then
            // URL-encoded into the "uid" query parameter.
            this.PostObject(null, _deleteGlobalListFolder, new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("uid", globalListFolderUid.ToString()) });
        }

        #region write data
        /// <summary>
        /// The caller's interface instances are first turned into converter-produced objects. Those
        /// objects, not the inputs, decide the JSON shape that is posted.
        /// </summary>
        public void CreateOrUpdateProducts<TProductGroupRef>(List<Struct.PIM.Api.Client.Interfaces.IProduct<TProductGroupRef>> products)
        {
            var p = ApiObjectConverter.GetProductApiObjects<TProductGroupRef>(products);

            this.PostObject(p, _createOrUpdateProductsRoute);
        }

        public void DeleteProducts<T>(List<T> productKeys)
        {
            // Keys of any type T go through the converter. The converted list is posted as the
            // body of the delete route.
            var p = ApiObjectConverter.GetBaseApiObjects(productKeys);

            this.PostObject(p, _deleteProductsRoute);
        }

        public void CreateOrUpdateVariants<TProductRef>(List<Struct.PIM.Api.Client.Interfaces.IVariant<TProductRef>> variants)
        {
            var p = ApiObjectConverter.GetVariantApiObjects(variants);

            this.PostObject(p, _createOrUpdateVariantsRoute);
        }

        public void UpdateVariants(List<Struct.PIM.Api.Client.Interfaces.IVariantUpdate> variants)
        {
            // The same converter name as CreateOrUpdateVariants is used, but it is chosen by
            // overload on the IVariantUpdate list type. The result goes to a separate update-only
            // route.
            var p = ApiObjectConverter.GetVariantApiObjects(variants);
            this.PostObject(p, _updateVariantsRoute);
        }

        public void DeleteVariants<T>(List<T> variantKeys)
        {
            var p = ApiObjectConverter.GetBaseApiObjects(variantKeys);

            this.PostObject(p, _deleteVariantsRoute);
        }

        public void CreateOrUpdateProductsGroups(List<Struct.PIM.Api.Client.Interfaces.IProductGroup> productGroups)
        {
            var p = ApiObjectConverter.GetProductGroupApiObjects(productGroups);

            this.PostObject(p, _createOrUpdateProductGroupsRoute);
        }

        public void DeleteProductGroups(List<Struct.PIM.Api.Client.Interfaces.IProductGroup> productGroups)
        {
            // Same conversion and payload shape as CreateOrUpdateProductsGroups and
            // DeleteProductGroupsNotInList. Only the route constant differs, so the server alone
            // decides what happens to the listed groups.
            var p = ApiObjectConverter.GetProductGroupApiObjects(productGroups);

            this.PostObject(p, _deleteProductGroupsRoute);
        }

        public void DeleteProductGroupsNotInList(List<Struct.PIM.Api.Client.Interfaces.IProductGroup> productGroups)
        {
            // The payload is identical to DeleteProductGroups. Swapping the route constant between
            // the two methods would silently change which operation runs.
            var p = ApiObjectConverter.GetProductGroupApiObjects(productGroups);

            this.PostObject(p, _deleteProductGroupsNotInListRoute);

        }

        public void CreateOrUpdateGlobalListValues<T>(string globalListAlias, List<T> globalListValues)
        {
            // The values are converted and wrapped with the alias, so the body is
            // {"globalListValues":[...],"globalListAlias":"..."}.
            var p = new { globalListValues = ApiObjectConverter.GetGlobalListApiObjects(globalListValues), globalListAlias = globalListAlias };

            this.PostObject(p, _createOrUpdateGlobalListValuesRoute);
        }

        public void DeleteGlobalListValues<T>(string globalListAlias, List<T> globalListValues)
        {
            // The same body shape as CreateOrUpdateGlobalListValues, posted to the delete route.
            var p = new { globalListValues = ApiObjectConverter.GetGlobalListApiObjects(globalListValues), globalListAlias = globalListAlias };

            this.PostObject(p, _deleteGlobalListValuesRoute);
        }
        #endregion

        #region read data
        public List<LanguageDTO> GetLanguages()
        {
            // An empty parameter list makes GetObject add no "?" to the URL. Many read methods
            // below follow this pattern.
            var p = new List<KeyValuePair<string, string>>();

            return this.GetObject<List<LanguageDTO>>(_getLanguages, p);
        }

        public List<GlobalListFolder> GetGlobalListFolders()
        {
            var p = new List<KeyValuePair<string, string>>();

            return this.GetObject<List<GlobalListFolder>>(_getGlobalListFolders, p);
        }

        public List<GlobalList> GetGlobalLists()
        {
            var p = new List<KeyValuePair<string, string>>();

            return this.GetObject<List<GlobalList>>(_getGlobalLists, p);
        }

        public string GetVersion()
        {
            var p = new List<KeyValuePair<string, string>>();

            // Returns the server's version as a deserialized JSON string. This is separate from
            // _clientDllVersion, which this client sends to the server.
            return this.GetObject<string>(_getVersion, p);
        }

        public List<int> GetProductIds(Filter filter = null)
        {
            // With the default null filter, JsonConvert.SerializeObject writes the literal text
            // "null" as the request body.
            return GetObjectUsingPost<List<int>>(filter, _getProductIds);

        }

        public string GetProductVariantClasses()
        {
            var p = new List<KeyValuePair<string, string>>();

            return this.GetObject<string>(_getProductVariantClasses, p);
        }

        public List<int> GetVariantIds(Filter filter = null)
        {
            // Same pattern as GetProductIds: a null filter is posted as the JSON literal null.
            return GetObjectUsingPost<List<int>>(filter, _getVariantIds);

        }

        public UpdatedProductsDTO GetUpdatedProductIds(DateTimeOffset? since, Filter filter = null, List<string> considerFields = null)
        {
            // The timestamp is shifted to UTC and then formatted with the invariant culture's
            // general pattern: month/day/year, 24-hour time and an offset of "+00:00". A null
            // value serializes as "since": null.
            var p = new { since = (since == null) ? null : since.Value.ToUniversalTime().ToString(CultureInfo.InvariantCulture), filter = filter, considerFields = considerFields };

            return GetObjectUsingPost<UpdatedProductsDTO>(p, _getUpdatedProductIds);

        }

        public UpdatedVariantsDTO GetUpdatedVariantIds(DateTimeOffset? since, VariantUpdateSearchOption searchOption, Filter filter = null, List<string> considerFields = null)
        {
            // searchOption.ToString() sends the enum member's name rather than its numeric value.
            var p = new { since = (since == null) ? null : since.Value.ToUniversalTime().ToString(CultureInfo.InvariantCulture), searchOption = searchOption.ToString(), filter = filter, considerFields = considerFields };

            return GetObjectUsingPost<UpdatedVariantsDTO>(p, _getUpdatedVariantIds);

        }

        public UpdatedVariantsDTO GetUpdatedVariantIds(DateTimeOffset? since, Filter filter = null, List<string> considerFields = null)
        {
            // This overload's body has no searchOption property at all. It still posts to the same
            // route as the overload that sends one.
            var p = new { since = (since == null) ? null : since.Value.ToUniversalTime().ToString(CultureInfo.InvariantCulture), filter = filter, considerFields = considerFields };

            return GetObjectUsingPost<UpdatedVariantsDTO>(p, _getUpdatedVariantIds);

        }

        public VariantsWithProductsDTO GetVariantsWithAssociatedProducts(
            List<int> variantIds,
            List<string> attributeAliases = null,
            List<string> specificationAttributeAliases = null,
            bool includeRenderedValues = false,
            bool includeRenderedSpecificationValues = false,
            List<string> unfoldRenditionOfAttributesWithAliases = null,
            List<string> unfoldRenditionOfSpecificationAttributesWithAliases = null)
        {
            // The member names here are the JSON field names the server reads. The two boolean
            // flags are always sent, even when they keep their false defaults.
            var p = new
            {
                variantIds = variantIds,
                attributeAliases = attributeAliases,
                specificationAttributeAliases = specificationAttributeAliases,
                includeRenderedValues = includeRenderedValues,
                includeRenderedSpecificationValues = includeRenderedSpecificationValues,
                unfoldRenditionOfAttributesWithAliases = unfoldRenditionOfAttributesWithAliases,
                unfoldRenditionOfSpecificationAttributesWithAliases = unfoldRenditionOfSpecificationAttributesWithAliases
            };

            return GetObjectUsingPost<VariantsWithProductsDTO>(p, _getVariantsWithAssociatedProducts);

        }

        public List<KeyValuePair<string, int>> GetInternalProductIdToExternalRefMap(List<string> externalRefs = null)
        {
            // With the default null, the body is {"externalRefs":null}. The result is a list of
            // pairs rather than a dictionary, so a repeated key is kept as separate entries.
            var p = new { externalRefs = externalRefs };

            return GetObjectUsingPost<List<KeyValuePair<string, int>>>(p, _getInternalProductIdToExternalRefMap);
        }

        public List<KeyValuePair<string, int>> GetInternalVariantIdToExternalRefMap(List<string> externalRefs = null)
        {
            var p = new { externalRefs = externalRefs };

            return GetObjectUsingPost<List<KeyValuePair<string, int>>>(p, _getInternalVariantIdToExternalRefMap);
        }

        public List<KeyValuePair<string, int>> GetInternalProductGroupIdToExternalRefMap(List<string> externalRefs = null)
        {
            var p = new { externalRefs = externalRefs };

            return GetObjectUsingPost<List<KeyValuePair<string, int>>>(p, _getInternalProductGroupIdToExternalRefMap);
        }

        public Dictionary<string, string> GetConfigurationAliasByProductExternalRef(List<string> externalRefs)
        {
            // The external references go in a wrapping object, and the reply is read as a JSON
            // object of string to string.
            var p = new { externalRefs = externalRefs };

            return GetObjectUsingPost<Dictionary<string, string>>(p, _getConfigurationAliasByProductExternalRef);
        }
        public Dictionary<string, string> GetConfigurationAliasByVariantExternalRef(List<string> externalRefs)
        {
            var p = new { externalRefs = externalRefs };

            return GetObjectUsingPost<Dictionary<string, string>>(p, _getConfigurationAliasByVariantExternalRef);
        }

        public ProductResult GetProducts(
            List<int> ids = null,
            List<string> attributeAliases = null,
            List<string> specificationAttributeAliases = null,
            bool includeRenderedValues = false,
            bool includeRenderedSpecificationValues = false,
            List<string> unfoldRenditionOfAttributesWithAliases = null,
            List<string> unfoldRenditionOfSpecificationAttributesWithAliases = null)
        {
            // Same payload shape as GetVariants and GetVariantsWithAssociatedProducts, except the
            // id list is sent under the name "ids".
            var p = new
            {
                ids = ids,
                attributeAliases = attributeAliases,
                specificationAttributeAliases = specificationAttributeAliases,
                includeRenderedValues = includeRenderedValues,
                includeRenderedSpecificationValues = includeRenderedSpecificationValues,
                unfoldRenditionOfAttributesWithAliases = unfoldRenditionOfAttributesWithAliases,
                unfoldRenditionOfSpecificationAttributesWithAliases = unfoldRenditionOfSpecificationAttributesWithAliases
            };

            return GetObjectUsingPost<ProductResult>(p, _getProducts);

        }

        public List<int> GetProductIdsByProductGroupId(int? productGroupId)
        {
            // A null group id is sent as the literal query text "id=null". How the server reads
            // that is up to the server.
            var p = new List<KeyValuePair<string, string>> {
                new KeyValuePair<string, string>("id", (productGroupId == null)? "null": productGroupId.ToString())
            };

            return GetObject<List<int>>(_getProductIdsByProductGroupsId, p);

        }

        public Dictionary<int, List<int>> GetProductIdsByProductGroupIds(List<int> productGroupIds)
        {
            // JSON object keys are strings, and the serializer converts each key back to an int
            // when it fills the Dictionary<int, List<int>>.
            var p = new { ids = productGroupIds };

            return GetObjectUsingPost<Dictionary<int, List<int>>>(p, _getProductIdsByProductGroupsIds);

        }

        public VariantResult GetVariants(
            List<int> ids = null,
            List<string> attributeAliases = null,
            List<string> specificationAttributeAliases = null,
            bool includeRenderedValues = false,
            bool includeRenderedSpecificationValues = false,
            List<string> unfoldRenditionOfAttributesWithAliases = null,
            List<string> unfoldRenditionOfSpecificationAttributesWithAliases = null)
        {
            var p = new
            {
                ids = ids,
                attributeAliases = attributeAliases,
                specificationAttributeAliases = specificationAttributeAliases,
                includeRenderedValues = includeRenderedValues,
                includeRenderedSpecificationValues = includeRenderedSpecificationValues,
                unfoldRenditionOfAttributesWithAliases = unfoldRenditionOfAttributesWithAliases,
                unfoldRenditionOfSpecificationAttributesWithAliases = unfoldRenditionOfSpecificationAttributesWithAliases
            };

            return GetObjectUsingPost<VariantResult>(p, _getVariants);

        }

        public Dictionary<int, List<int>> GetVariantIdsByProductIds(List<int> ids = null)
        {
            // A null id list is posted as {"ids":null}.
            var p = new { ids = ids };

            return GetObjectUsingPost<Dictionary<int, List<int>>>(p, _getVariantIdsByProductIds);

        }

        public List<int> GetVariantIdsForProduct(int productId)
        {
            // The id is passed in the query string under the name "productId" and not in a body.
            var p = new List<KeyValuePair<string, string>> {
                new KeyValuePair<string, string>("productId", productId.ToString())
            };

            return GetObject<List<int>>(_getVariantIdsForProduct, p);

        }

        public GlobalListDTO GetGlobalListValues(int globalListId)
        {
            // The numeric overload queries by "id" on one route. The string overload below queries
            // by "alias" on another.
            var p = new List<KeyValuePair<string, string>> {
                new KeyValuePair<string, string>("id", globalListId.ToString())
            };

            return GetObject<GlobalListDTO>(_getGlobalListValuesByGlobalListId, p);
        }

        public GlobalListDTO GetGlobalListValues(string globalListAlias)
        {
            // GetObject URL-encodes the alias, so a space becomes "+" and reserved characters
            // become percent escapes.
            var p = new List<KeyValuePair<string, string>> {
                new KeyValuePair<string, string>("alias", globalListAlias)
            };

            return GetObject<GlobalListDTO>(_getGlobalListValuesByGlobalListAlias, p);
        }

        [Obsolete("GetCompleteProductHiearchyByAlias is deprecated. Will be removed in v.2. NB! when using this method attributes on groups are not mapped with complete metadata.")]
        public List<ProductGroupDTO> GetCompleteProductHiearchyByAlias(string alias)
        {
            // The route constant keeps the same "Hiearchy" spelling as this method's name.
            var p = new List<KeyValuePair<string, string>> {
                new KeyValuePair<string, string>("alias", alias)
            };

            return GetObject<List<ProductGroupDTO>>(_getCompleteProductHiearchyByAlias, p);
        }

        [Obsolete("GetCompleteProductHierarchies is deprecated. Will be removed in v.2. NB! when using this method attributes on groups are not mapped with complete metadata.")]
        public Dictionary<string, List<ProductGroupDTO>> GetCompleteProductHierarchies()
        {
            var p = new List<KeyValuePair<string, string>>();

            // Each string key of the returned JSON object maps to its own list of groups.
            return GetObject<Dictionary<string, List<ProductGroupDTO>>>(_getCompleteProductHierarchies, p);

        }

        [Obsolete("GetCompleteProductHierarchiesNested is deprecated. Will be removed in v.2. NB! when using this method attributes on groups are not mapped with complete metadata.")]
        public List<NestedProductGroupDTO> GetCompleteProductHierarchiesNested()
        {
            var p = new List<KeyValuePair<string, string>>();

            return GetObject<List<NestedProductGroupDTO>>(_getCompleteProductHierarchiesNested, p);

        }

        public List<HierarchyDTO> GetAllHierarchyNodes()
        {
            var p = new List<KeyValuePair<string, string>>();

            // The route requested is "/GetAllHiearchyNodes", as spelled in its constant.
            return GetObject<List<HierarchyDTO>>(_getAllHierarchyNodes, p);

        }

        public List<int> GetProductGroupIds(Filter filter = null)
        {
            // A null filter is posted as the JSON literal null, as in GetProductIds.
            return GetObjectUsingPost<List<int>>(filter, _getProductGroupIds);

        }

        public ProductGroupResult GetProductGroupsByIds(List<int> ids = null, List<string> attributeAliases = null, bool includeRenderedValues = false)
        {
            // The trailing comma is legal C# and does not add a member, so the body has exactly
            // three properties.
            var p = new { ids = ids, attributeAliases = attributeAliases, includeRenderedValues = includeRenderedValues, };

            return GetObjectUsingPost<ProductGroupResult>(p, _getProductGroupsByIds);

        }

        [Obsolete("GetProductGroupsByAliases is deprecated. Will be replaced by GetProductGroupIds in v2.")]
        public ProductGroupResult GetProductGroupsByAliases(List<string> aliases = null)
        {
            // A null list is posted as {"aliases":null}.
            var p = new { aliases = aliases };

            return GetObjectUsingPost<ProductGroupResult>(p, _getProductGroupsByAliases);

        }

        public ProductGroupResult GetProductGroupsByParentId(int parentId)
        {
            // The query key is sent in lower case as "parentid".
            var p = new List<KeyValuePair<string, string>>() {
                new KeyValuePair<string, string>("parentid", parentId.ToString())
            };

            return GetObject<ProductGroupResult>(_getProductGroupsByParentId, p);

        }

        public Dictionary<int, List<int>> GetProductGroupIdsByParentIds(List<int> parentIds)
        {
            var p = new { parentIds = parentIds };

            return GetObjectUsingPost<Dictionary<int, List<int>>>(p, _getProductGroupIdsByParentIds);

        }

        public CollectionDTO GetCollectionByUid(Guid collectionUid)
        {
            // The Guid is sent in the default hyphenated form under the query key "collectionUid".
            var p = new List<KeyValuePair<string, string>>() {
                new KeyValuePair<string, string>("collectionUid", collectionUid.ToString())
            };

            return GetObject<CollectionDTO>(_getCollectionByUid, p);

        }
        public CollectionDTO GetCollectionByAlias(string alias)
        {
            var p = new List<KeyValuePair<string, string>>() {
                new KeyValuePair<string, string>("alias", alias)
            };

            // GetObject URL-encodes the alias in the query string.
            return GetObject<CollectionDTO>(_getCollectionByAlias, p);

        }

        public List<CollectionDTO> GetCollections()
        {
            // An empty parameter list is created inline, so GetObject adds no query string.
            return GetObject<List<CollectionDTO>>(_getCollections, new List<KeyValuePair<string, string>>());
        }

        public List<CollectionDTO> GetCollectionsByUids(List<Guid> collectionUids)
        {
            // The Guids are posted as a bare JSON array of strings with no wrapping object.
            return GetObjectUsingPost<List<CollectionDTO>>(collectionUids, _getCollectionsByUids);
        }

        public List<CollectionDTO> GetCollectionsByAliases(List<string> aliases)
        {
            // The aliases are posted as a bare JSON array.
            return GetObjectUsingPost<List<CollectionDTO>>(aliases, _getCollectionsByAliases);
        }

        public List<CollectionItemDTO> GetCollectionItemsByCollectionUid(Guid collectionUid)
        {
            var p = new List<KeyValuePair<string, string>>() {
                new KeyValuePair<string, string>("collectionUid", collectionUid.ToString())
            };

            // Uses the same query key as GetCollectionByUid but a different route.
            return GetObject<List<CollectionItemDTO>>(_getCollectionItemsByCollectionUid, p);

        }
        public List<CollectionItemDTO> GetCollectionItemsByCollectionAlias(string collectionAlias)
        {
            var p = new List<KeyValuePair<string, string>>() {
                new KeyValuePair<string, string>("collectionAlias", collectionAlias)
            };

            // The alias goes under the query key "collectionAlias" rather than "alias".
            return GetObject<List<CollectionItemDTO>>(_getCollectionItemsByCollectionAlias, p);

        }

        public Dictionary<Guid, List<CollectionItemDTO>> GetCollectionItemsByCollectionUids(List<Guid> collectionUids)
        {
            // JSON object keys in the reply are parsed back into Guid dictionary keys during
            // deserialization.
            return GetObjectUsingPost<Dictionary<Guid, List<CollectionItemDTO>>>(collectionUids, _getCollectionItemsByCollectionUids);

        }
        public Dictionary<string, List<CollectionItemDTO>> GetCollectionItemsByCollectionAliases(List<string> collectionAliases)
        {
            // The aliases are posted as a bare JSON array, and each alias key in the reply maps to
            // its items.
            return GetObjectUsingPost<Dictionary<string, List<CollectionItemDTO>>>(collectionAliases, _getCollectionItemsByCollectionAliases);

        }

        public List<CollectionFolderDTO> GetCollectionFolders()
        {
            var p = new List<KeyValuePair<string, string>>();

            // No parameters are sent, so this is a plain GET of the route.
            return GetObject<List<CollectionFolderDTO>>(_getCollectionFolders, p);

        }

        public List<AttributeGroup> GetAttributeGroups()
        {
            var p = new List<KeyValuePair<string, string>>();

            // A parameterless GET whose JSON array reply is read as a list of AttributeGroup.
            return GetObject<List<AttributeGroup>>(_getAttributeGroups, p);

        }

        public List<Attribute> GetProductConfigurationAttributes()
        {
            var p = new List<KeyValuePair<string, string>>();

            // This and the three readers below share the same shape and differ only in route and
            // result type.
            return GetObject<List<Attribute>>(_getProductConfigurationAttributes, p);

        }

        public List<Attribute> GetSpecificationAttributes()
        {
            var p = new List<KeyValuePair<string, string>>();

            return GetObject<List<Attribute>>(_getSpecificationAttributes, p);

        }

        public List<Attribute> GetProductGroupAttributes()
        {
            var p = new List<KeyValuePair<string, string>>();

            return GetObject<List<Attribute>>(_getProductGroupAttributes, p);

        }

        public Dictionary<int, Attribute> GetGlobalListAttributes()
        {
            var p = new List<KeyValuePair<string, string>>();

            // The reply is a JSON object whose string keys are converted to int keys when
            // deserialized.
            return GetObject<Dictionary<int, Attribute>>(_getGlobalListAttributes, p);

        }
        #endregion

        #region helper methods

        /// <summary>
        /// Builds the URL by appending "?" and then "key=value" pairs joined by "&amp;". Only
        /// values are URL-encoded and keys are used as given. For example, [("id","42"),("alias","a
        /// b")] gives "route?id=42&amp;alias=a+b".
        /// </summary>
        private T GetObject<T>(string url, List<KeyValuePair<string, string>> parameters)
        {
            string reqUrl = _baseUrl + url;

            if (parameters != null && parameters.Count > 0)
            {
                reqUrl += "?";

                var pCount = 0;
                foreach (var p in parameters)
                {
                    // Placing "&" before every pair except the first keeps the separators correct
                    // with no trailing "&".
                    if (pCount > 0)
                    {
                        reqUrl += "&";
                    }
                    reqUrl += p.Key + "=" + WebUtility.UrlEncode(p.Value);
                    pCount++;
                }
            }

            // A new request object is created per call because an HttpWebRequest cannot be reused
            // once its response has been taken.
            HttpWebRequest client = (HttpWebRequest)WebRequest.Create(reqUrl);
            client.ContentType = "application/json";
            client.Method = "GET";
            client.Timeout = this._timeoutInMilliseconds;
            // Same authentication header format as the two POST helpers: the scheme word "ApiKey",
            // a space, then the key.
            client.Headers.Add("Authorization", "ApiKey " + this._apiKey);
            client.Headers.Add("ClientVersion", _clientDllVersion);
            // This makes the request advertise gzip and deflate and lets the framework decompress
            // the reply before the JSON reader sees it.
            client.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

            try
            {
                // GetResponse throws a WebException for error status codes, so only successful
                // replies reach the reader. Disposing the JsonTextReader also closes the
                // StreamReader and the response stream beneath it.
                using (var jsonReader = new JsonTextReader(new StreamReader(((HttpWebResponse)client.GetResponse()).GetResponseStream())))
                {
                    var serializer = new JsonSerializer();

                    // A fresh JsonSerializer does not pick up JsonConvert.DefaultSettings, while
                    // the POST helpers serialize through JsonConvert, which does. Global settings
                    // therefore affect requests but not replies.
                    return serializer.Deserialize<T>(jsonReader);
                }
            }
            catch (WebException ex)
            {
                // If HandleException throws a replacement exception, that one propagates. If it
                // returns, "throw;" rethrows the original WebException with its stack intact.
                HandleException(ex);
                throw;
            }
        }

        /// <summary>
        /// Takes no query parameters, so everything the server needs must be in the serialized
        /// body.
        /// </summary>
        private T GetObjectUsingPost<T>(object obj, string url)
        {
            HttpWebRequest client = (HttpWebRequest)WebRequest.Create(_baseUrl + url);
            client.ContentType = "application/json";
            client.Method = "POST";
            client.Timeout = this._timeoutInMilliseconds;
            client.Headers.Add("Authorization", "ApiKey " + this._apiKey);
            client.Headers.Add("ClientVersion", _clientDllVersion);
            client.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

            // The request stream is opened and written outside the try. A WebException raised
            // here, such as a failed connection, therefore skips HandleException and reaches the
            // caller unchanged.
            using (var streamWriter = new StreamWriter(client.GetRequestStream()))
            {
                // A null obj becomes the four-character body "null". PostObject instead writes
                // nothing for null.
                string jsonObj = JsonConvert.SerializeObject(obj);

                streamWriter.Write(jsonObj);
                streamWriter.Flush();
                streamWriter.Close();
            }

            try
            {
                using (var jsonReader = new JsonTextReader(new StreamReader(((HttpWebResponse)client.GetResponse()).GetResponseStream())))
                {
                    var serializer = new JsonSerializer();

                    // The reply is deserialized with default settings into T, as in GetObject.
                    return serializer.Deserialize<T>(jsonReader);
                }
            }
            catch (WebException ex)
            {
                // The same translation as GetObject: a 401 or 400 reply may be replaced, and
                // anything else rethrows the original WebException.
                HandleException(ex);
                throw;
            }
        }

        /// <summary>
        /// Combines GetObject's query-string building with a JSON body. The reply body is not
        /// deserialized, so callers learn of failure only through exceptions.
        /// </summary>
        private void PostObject(object obj, string url, List<KeyValuePair<string, string>> parameters = null)
        {
            string reqUrl = _baseUrl + url;

            if (parameters != null && parameters.Count > 0)
            {
                reqUrl += "?";

                var pCount = 0;
                foreach (var p in parameters)
                {
                    if (pCount > 0)
                    {
                        reqUrl += "&";
                    }
                    reqUrl += p.Key + "=" + WebUtility.UrlEncode(p.Value);
                    pCount++;
                }
            }

            HttpWebRequest client = (HttpWebRequest)WebRequest.Create(reqUrl);
            client.Timeout = this._timeoutInMilliseconds;
            client.ContentType = "application/json";
            client.Method = "POST";
            client.Headers.Add("Authorization", "ApiKey " + this._apiKey);
            client.Headers.Add("ClientVersion", _clientDllVersion);
            client.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

            using (var streamWriter = new StreamWriter(client.GetRequestStream()))
            {
                // When obj is null, nothing is written and the POST goes out with an empty body.
                // The delete-by-id methods rely on this.
                if (obj != null)
                {
                    string jsonObj = JsonConvert.SerializeObject(obj);
                    streamWriter.Write(jsonObj);
                }
                streamWriter.Flush();
                streamWriter.Close();
            }

            try
            {
                // Error statuses have already thrown a WebException inside GetResponse, so this
                // check only catches successful statuses other than 200.
                var response = (HttpWebResponse)client.GetResponse();

                if (response.StatusCode != HttpStatusCode.OK)
                {
                    // The message starts with the status enum name and the server's description. A
                    // 204 reply, for example, gives "NoContent No Content " followed by any body
                    // text.
                    string responseContent = $"{response.StatusCode} {response.StatusDescription} ";
                    var responseData = response.GetResponseStream();

                    if (responseData != null && responseData.CanRead)
                    {
                        using (var reader = new StreamReader(responseData))
                        {
                            responseContent += reader.ReadToEnd();
                        }
                    }

                    // This plain Exception is thrown inside the try but is not a WebException, so
                    // it bypasses HandleException and reaches the caller as-is.
                    throw new Exception(responseContent);
                }

                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    // The body is read to the end and thrown away. Disposing the reader then
                    // closes the response stream.
                    reader.ReadToEnd();
                }
            }
            catch (WebException ex)
            {
                HandleException(ex);
                throw;
            }
        }

        /// <summary>
        /// Translates only HTTP error replies. For cases with no response, such as timeouts or
        /// name-resolution failures, it returns and the caller rethrows the original WebException.
        /// </summary>
        private void HandleException(WebException ex)
        {
            var errorResponse = ex.Response as HttpWebResponse;
            if (errorResponse == null)
            {
                return;
            }

            if (errorResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                // Any 401 reply becomes this exception type, so callers can tell a rejected key
                // apart from other failures.
                throw new UnauthorizedAccessException("Could not access ressource with provided Api Key");
            }
            else if (errorResponse.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                // A 400 body is expected to be JSON with a "Message" property. That text becomes
                // the message of the thrown InvalidOperationException; an empty body gives the
                // WebException's message.
                using (var stream = ex.Response.GetResponseStream())
                using (var sr = new StreamReader(stream))
                {
                    // A body that is not valid JSON makes DeserializeObject throw a
                    // JsonReaderException, which replaces the intended InvalidOperationException.
                    // For a JSON object without a "Message" property, the dynamic lookup yields
                    // null.
                    dynamic error = JsonConvert.DeserializeObject<object>(sr.ReadToEnd());
                    throw new InvalidOperationException(error?.Message?.ToString() ?? ex.Message);
                }
            }
            else
            {
                // Status codes other than 401 and 400 return here, so the caller's "throw;"
                // rethrows the original WebException.
                return;
            }
        }
        #endregion
    }
}
