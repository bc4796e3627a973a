/*
 * Holds the RequestHandler handed to its internal constructor, which code outside the client
 * assembly cannot call.
 */
namespace Struct.PIM.Api.Client.Endpoints
{
    /// <summary>
    /// Handles global list operations.
    /// </summary>
    public class GlobalListEndpoint
    {
        private RequestHandler RequestHandler;

        internal GlobalListEndpoint(RequestHandler requestHandler)
        {
            this.RequestHandler = requestHandler;
        }
    }
}
