/*
 * Keeps the RequestHandler it is built with; the internal constructor leaves creating instances to
 * the client assembly.
 */
namespace Struct.PIM.Api.Client.Endpoints
{
    /// <summary>
    /// Handles language operations.
    /// </summary>
    public class LanguageEndpoint
    {
        private RequestHandler RequestHandler;

        internal LanguageEndpoint(RequestHandler requestHandler)
        {
            this.RequestHandler = requestHandler;
        }
    }
}
