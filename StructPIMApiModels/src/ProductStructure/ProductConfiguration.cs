/*
 * Configures how products of a structure are presented: a thumbnail reference, a name
 * configuration, a create wizard setup and a list of tab setups.
 */
using System.Collections.Generic;
using Struct.PIM.Api.Models.DataConfiguration;

namespace Struct.PIM.Api.Models.ProductStructure
{
    public class ProductConfiguration
    {
        public string ThumbnailReference { get; set; }
        public NameConfiguration NameConfiguration { get; set; }
        public WizardSetup CreateWizard { get; set; }
        public List<TabSetup> Tabs { get; set; }
    }
}
