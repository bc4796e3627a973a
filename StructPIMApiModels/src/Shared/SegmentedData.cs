/*
 * Holds one value of type T for a segment and a dimension.
 */
namespace Struct.PIM.Api.Models.Shared
{
    public class SegmentedData<T>
    {
        public string Segment { get; set; }
        public string Dimension { get; set; }
        public T Data { get; set; }
    }
}
