/*
 * Carries two settable message strings, Message and ExceptionMessage, with no behaviour.
 */
namespace Struct.PIM.Api.Client
{
    public class ErrorResponse
    {
        public string Message { get; set; }

        public string ExceptionMessage { get; set; }
    }
}
