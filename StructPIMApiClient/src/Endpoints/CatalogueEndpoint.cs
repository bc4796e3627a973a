/*
 * Stores the RequestHandler it is given; the internal constructor leaves creating one to code
 * inside the client assembly.
 */
namespace Struct.PIM.Api.Client.Endpoints
{
    /// <summary>
    /// Handles catalogue operations.
    /// </summary>
    public class CatalogueEndpoint
    {
        private RequestHandler RequestHandler;

        internal CatalogueEndpoint(RequestHandler requestHandler)
        {
            this.RequestHandler = requestHandler;
        }
    }
}
