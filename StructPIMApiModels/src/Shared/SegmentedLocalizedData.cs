/*
 * Holds one value of type T for a culture code, a segment and a dimension.
 */
namespace Struct.PIM.Api.Models.Shared
{
    public class SegmentedLocalizedData<T>
    {
        public string CultureCode { get; set; }
        public string Segment { get; set; }
        public string Dimension { get; set; }
        public T Data { get; set; }
    }
}
