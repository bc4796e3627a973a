/*
 * Extends an insight data reference, made of type and reference strings, with a display name.
 */
namespace Struct.PIM.Api.Models.EnrichmentInsight
{
    public class DetailedInsightDataReference : InsightDataReference
    {
        public string Name { get; set; }
    }
}
