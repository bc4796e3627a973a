namespace Struct.PIM.Api.Client.Entity
{
    /// <summary>
    /// Description of the error registered in the API.
    /// </summary>
    internal class ErrorResponse
    {
        /// <summary>
        /// Gets or sets a message that describes the error
        /// </summary>
        public string Message { get; set; }
    }
}
