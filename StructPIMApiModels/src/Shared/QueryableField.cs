namespace Struct.PIM.Api.Models.Shared
{
    /// <summary>
    /// Example fields that can be queried: created date, created by, last modified, modified by, identifier pattern
    /// </summary>
    public class QueryableField
    {
        public string Uid { get; set; }
        public string Name { get; set; }
    }
}
