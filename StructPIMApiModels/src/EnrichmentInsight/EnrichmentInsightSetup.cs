/*
 * Defines an enrichment insight for one entity type, identified by Uid and alias and shown with a
 * label, built from per-configuration lists of required data.
 */
using System;
using System.Collections.Generic;

namespace Struct.PIM.Api.Models.EnrichmentInsight
{
    public class EnrichmentInsightSetup
    {
        public Guid Uid { get; set; }
        public EntityType EntityType { get; set; }
        public string Alias { get; set; }
        public string Label { get; set; }
        public List<ConfigurationInsightSetup> Setup { get; set; }
    }
}
