/*
 * Keeps the RequestHandler passed to its internal constructor, so only code in the client assembly
 * creates instances.
 */
namespace Struct.PIM.Api.Client.Endpoints
{
    /// <summary>
    /// Handles collection operations.
    /// </summary>
    public class CollectionEndpoint
    {
        private RequestHandler RequestHandler;

        internal CollectionEndpoint(RequestHandler requestHandler)
        {
            this.RequestHandler = requestHandler;
        }
    }
}
