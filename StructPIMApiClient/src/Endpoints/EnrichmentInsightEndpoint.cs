/*
 * Stores the RequestHandler it receives; because the constructor is internal, instances come from
 * code inside the client assembly.
 */
namespace Struct.PIM.Api.Client.Endpoints
{
    /// <summary>
    /// Handles enrichment insight operations.
    /// </summary>
    public class EnrichmentInsightEndpoint
    {
        private RequestHandler RequestHandler;

        internal EnrichmentInsightEndpoint(RequestHandler requestHandler)
        {
            this.RequestHandler = requestHandler;
        }
    }
}
