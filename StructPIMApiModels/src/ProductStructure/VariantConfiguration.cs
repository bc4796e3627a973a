/*
 * Configures how variants are presented with a thumbnail reference, a create wizard and tabs; it
 * matches ProductConfiguration except that it has no name configuration.
 */
using System.Collections.Generic;
using Struct.PIM.Api.Models.DataConfiguration;

namespace Struct.PIM.Api.Models.ProductStructure
{
    public class VariantConfiguration
    {
        public string ThumbnailReference { get; set; }
        public WizardSetup CreateWizard { get; set; }
        public List<TabSetup> Tabs { get; set; }
    }
}
