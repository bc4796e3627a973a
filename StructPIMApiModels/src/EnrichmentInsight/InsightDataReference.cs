/*
 * Points at one piece of data by a type string and a reference string.
 */
namespace Struct.PIM.Api.Models.EnrichmentInsight
{
    public class InsightDataReference
    {
        public string Type { get; set; }
        public string DataReference { get; set; }
    }
}
