/*
 * Reports one entity's result for an enrichment insight setup: an optional completeness value, the
 * data references still missing, and whether the entity is ignored.
 */
using System;
using System.Collections.Generic;

namespace Struct.PIM.Api.Models.EnrichmentInsight
{
    public class EntityEnrichmentInsight
    {
        public Guid EnrichmentInsightSetupUid { get; set; }
        public int EntityId { get; set; }
        public int? Completeness { get; set; }
        public List<InsightDataReference> MissingData { get; set; }
        public bool Ignored { get; set; }
    }
}
