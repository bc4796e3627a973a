/*
 * Links one configuration, by Uid, to the list of data references it requires for an enrichment
 * insight.
 */
using System;
using System.Collections.Generic;

namespace Struct.PIM.Api.Models.EnrichmentInsight
{
    public class ConfigurationInsightSetup
    {
        public Guid ConfigurationUid { get; set; }
        public List<InsightDataReference> RequiredData { get; set; }
    }
}
