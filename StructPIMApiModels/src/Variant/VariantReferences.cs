/*
 * Lists what references one variant, by variant id: categories, products and variants as pairs of
 * entity id and attribute Uid, and global list values by Uid.
 */
using System;
using System.Collections.Generic;
using Struct.PIM.Api.Models.Shared;

namespace Struct.PIM.Api.Models.Variant
{
    public class VariantReferences
    {
        /// <summary>
        /// The constructor starts all four lists empty, so a variant with no references gives empty
        /// lists rather than null ones.
        /// </summary>
        public VariantReferences()
        {
			ReferencingCategories = new List<EntityReferenceDetail>();
			ReferencingProducts = new List<EntityReferenceDetail>();
			ReferencingVariants = new List<EntityReferenceDetail>();
			ReferencingGlobalListValues = new List<Guid>();
        }

		public int VariantId { get; set; }
		public List<EntityReferenceDetail> ReferencingCategories { get; set; }
		public List<EntityReferenceDetail> ReferencingProducts { get; set; }
		public List<EntityReferenceDetail> ReferencingVariants { get; set; }
		public List<Guid> ReferencingGlobalListValues { get; set; }
    }
}
