/*
 * Stores the RequestHandler passed in; its internal constructor means only the client assembly's
 * own code builds one.
 */
namespace Struct.PIM.Api.Client.Endpoints
{
    /// <summary>
    /// Handles miscellaneous operations.
    /// </summary>
    public class MiscEndpoint
    {
        private RequestHandler RequestHandler;

        internal MiscEndpoint(RequestHandler requestHandler)
        {
            this.RequestHandler = requestHandler;
        }
    }
}
