namespace Struct.PIM.Api.Client.Endpoints {
    using Struct.PIM.Api.Models.ProductStructure;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Methods to retrieve and update product structures.
    /// </summary>
    public class ProductStructureEndpoint {
        /// <summary>
        /// Shared request handler supplying base URL, API key, client version and timeout to every
        /// call in this endpoint.
        /// </summary>
        private RequestHandler RequestHandler;

        internal ProductStructureEndpoint(RequestHandler requestHandler) {
            this.RequestHandler = requestHandler;
        }

        /// <summary>
        /// Get the product structure with the specified uid.
        /// </summary>
        /// <param name="uid">The uid of the product structure.</param>
        /// <returns></returns>
        public ProductStructure GetProductStructure(Guid uid) {
            // The Guid is formatted with its default hyphenated form into the path, so an empty
            // Guid still produces a request rather than failing locally.
            return this.RequestHandler.GET<ProductStructure>(string.Format( "/productstructures/{0}", uid));
        }

        /// <summary>
        /// Retrieve list of all product structures.
        /// </summary>
        /// <returns></returns>
        public List<ProductStructure> GetProductStructures() {
            return this.RequestHandler.GET<List<ProductStructure>>( "/productstructures");
        }

        /// <summary>
        /// Create a new product structure.
        /// </summary>
        /// <param name="productStructure">The product structure.</param>
        public void CreateProductStructure(ProductStructure productStructure) {
            // Uses the body-only POST, which discards any response content; the created structure
            // is not returned to the caller.
            this.RequestHandler.POST("/productstructures", productStructure);
        }

        /// <summary>
        /// Update an existing product structure.
        /// </summary>
        /// <param name="productStructure">The product structure.</param>
        public void UpdateProductStructure(ProductStructure productStructure) {
            // The structure to update is identified by the body, not by the URL, so the model must
            // carry its own uid.
            this.RequestHandler.PUT("/productstructures", productStructure);
        }

        /// <summary>
        /// Delete a product structure.
        /// </summary>
        /// <param name="uid">The uid of the product structure.</param>
        public void DeleteProductStructure(Guid uid) {
            // Sends a DELETE with no body; a non-200/201 success status or an error response
            // surfaces as an exception from the handler.
            this.RequestHandler.DELETE(string.Format("/productstructures/{0}", uid));
        }
    }
}
