/*
 * Base for paged results: the total count, the remaining count and the int id of the last item
 * returned.
 */
namespace Struct.PIM.Api.Models.Shared
{
    public abstract class PagedResultSet
    {
        public int Total { get; set; }
        public int Remaining { get; set; }
        public int LastId { get; set; }
    }
}
