/*
 * Reports what refers to one asset: the referencing categories, products and variants as
 * EntityReferenceDetail entries, and global list values only by Guid.
 */
using System;
using System.Collections.Generic;
using Struct.PIM.Api.Models.Shared;

namespace Struct.PIM.Api.Models.Asset
{
    /// <summary>
    /// Lists start empty so an asset with no references serializes them as empty.
    /// </summary>
    public class AssetReferencesModel
    {
        public AssetReferencesModel()
        {
            ReferencingCategories = new List<EntityReferenceDetail>();
            ReferencingProducts = new List<EntityReferenceDetail>();
            ReferencingVariants = new List<EntityReferenceDetail>();
            ReferencingGlobalListValues = new List<Guid>();
        }
        /// <summary>
        /// AssetId is a string here, while AttributeReferences keys its attribute by Guid.
        /// </summary>
        public string AssetId { get; set; }
        /// <summary>
        /// The public setters still let a caller replace any list, even with null, after
        /// construction.
        /// </summary>
        public List<EntityReferenceDetail> ReferencingCategories { get; set; }
        public List<EntityReferenceDetail> ReferencingProducts { get; set; }
        public List<EntityReferenceDetail> ReferencingVariants { get; set; }
        public List<Guid> ReferencingGlobalListValues { get; set; }
    }
}
