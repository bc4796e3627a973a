namespace Struct.PIM.Api.Models.Shared
{
    /// <summary>
    /// Which values a request with a FromTimestamp returns.
    /// </summary>
    public enum ValueIncludeMode
    {
        All,
        ChangedValuesOnly,
        UnchangedValuesOnly
    }
}
