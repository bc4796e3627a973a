namespace Struct.PIM.Api.Client.Endpoints {
    using Newtonsoft.Json;
    using Struct.PIM.Api.Models.Catalogue;
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Methods for exporting products and catalogues.
    /// </summary>
    public class PublicationEndpoint {
        private RequestHandler RequestHandler;

        internal PublicationEndpoint(RequestHandler requestHandler) {
            this.RequestHandler = requestHandler;
        }

        /// <summary>
        /// Get a data stream for one catalogue page with products.
        /// </summary>
        /// <param name="id">The id of the category.</param>
        /// <param name="languageId">The id of the language.</param>
        /// <param name="templateExternalRef">The external reference of the template.</param>
        /// <returns></returns>
        public Stream GetProductCatalogueSinglePage(int id, int languageId, string templateExternalRef) {
            // Path order is template, then language, then category id, which differs from the
            // parameter order of this method.
            return this.RequestHandler.GetStreamUsingGET(string.Format("/publications/{0}/{1}/{2}", templateExternalRef, languageId, id));
        }

        /// <summary>
        /// Get a data stream of a printable catalog for one or more categories.
        /// </summary>
        /// <param name="ids">The id(s) of the categories to export.</param>
        /// <param name="languageId">The id of the language to use.</param>
        /// <param name="templateExternalRef">The external reference of the template to use for export.</param>
        /// <param name="insertsBefore">Ids of inserts that should be placed before</param>
        /// <param name="insertsAfter">Ids of inserts that should be placed after</param>
        /// <returns></returns>
        public Stream GetProductCatalogueMultiPage(List<int> ids, int languageId, string templateExternalRef, List<int> insertsBefore = null, List<int> insertsAfter = null) {
            // Anonymous object property names become the JSON field names, so renaming these
            // parameters changes the request contract; null insert lists are sent as JSON nulls.
            var publicationInput = new { ids, languageId, templateExternalRef, insertsBefore, insertsAfter };
            // The caller owns the returned stream and must dispose it.
            return RequestHandler.GetStreamUsingPOST("/publications/multipage", publicationInput);
        }

        /// <summary>
        /// Get a data stream of a catalog with all product data(html output) for one or more categories.
        /// </summary>
        /// <param name="ids">The id(s) of the categories to export.</param>
        /// <param name="languageId">The id of the language to use.</param>
        /// <param name="templateExternalRef">The external reference of the template to use for export.</param>
        /// <returns></returns>
        public Stream GetProductCatalogueDataOnly(List<int> ids, int languageId, string templateExternalRef) {
            // Same body shape as the multipage export, without insert lists.
            var publicationInput = new { ids, languageId, templateExternalRef };
            return RequestHandler.GetStreamUsingPOST("/publications/dataonly", publicationInput);
        }

        /// <summary>
        /// Retrieves products and categories for a catalogue. TopLevelProductStructure is only filled when the products are 
        /// filtered on blueprintExternalRef
        /// </summary>
        /// <param name="uid">The uid of the catalogue.</param>
        /// <param name="limit">The number of categories that will be retrieved.</param>
        /// <param name="afterId">The last ID of the session, set to null to get first set.</param>
        /// <returns>Returns CategoriesResultSet.</returns>
        public CategoriesResultSet GetCatalogueDescendants(Guid uid, int limit = 1000, int? afterId = null ) {
            // limit is always sent, so the server default never applies; with the default of 1000
            // the query is "limit=1000".
            Dictionary<string, string> parameters = new Dictionary<string, string> {
                {"limit", limit.ToString() }
            };

            // afterId is the paging cursor; omitting it returns the first page, and passing the
            // last id of a page continues after it.
            if ( afterId != null ) {
                parameters.Add("afterId", afterId.ToString());
            }

            // The dictionary becomes the query string, for example "?limit=1000&afterId=42".
            return this.RequestHandler.GET<CategoriesResultSet>(string.Format("/catalogues/{0}/descendants", uid), parameters);
        }

        /// <summary>
        /// Retrieves children categories for a catalogue.
        /// </summary>
        /// <param name="uid">The uid of the catalogue.</param>
        /// <returns>A list of categories and subcategories.</returns>
        public List<CategoryModel> GetCatalogueChildren(Guid uid) {
            return this.RequestHandler.GET<List<CategoryModel>>(string.Format("/catalogues/{0}/children", uid));
        }
    }
}
