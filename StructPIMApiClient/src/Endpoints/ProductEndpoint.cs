/*
 * Holds the RequestHandler given to its internal constructor, so instances are made only inside
 * the client assembly.
 */
namespace Struct.PIM.Api.Client.Endpoints
{
    /// <summary>
    /// Handles product operations.
    /// </summary>
    public class ProductEndpoint
    {
        private RequestHandler RequestHandler;

        internal ProductEndpoint(RequestHandler requestHandler)
        {
            this.RequestHandler = requestHandler;
        }
    }
}
