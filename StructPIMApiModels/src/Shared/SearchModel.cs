/*
 * Wraps a query with a flag that says whether archived entities are included.
 */
namespace Struct.PIM.Api.Models.Shared
{
    public class SearchModel
    {
        public bool IncludeArchived { get; set; }
        public QueryModel QueryModel { get; set; }
    }
}
