/*
 * Lists what references one global list value: categories, products and variants as pairs of
 * entity id and attribute Uid, and other global list values by Uid.
 */
using System;
using System.Collections.Generic;
using Struct.PIM.Api.Models.Shared;

namespace Struct.PIM.Api.Models.GlobalList
{
    public class GlobalListValueReferences
    {
        /// <summary>
        /// All four lists start empty rather than null, so callers can add to them or enumerate
        /// them without a null check, unless a setter later assigns null.
        /// </summary>
        public GlobalListValueReferences()
        {
			ReferencingCategories = new List<EntityReferenceDetail>();
			ReferencingProducts = new List<EntityReferenceDetail>();
			ReferencingVariants = new List<EntityReferenceDetail>();
			ReferencingGlobalListValues = new List<Guid>();
        }
        public Guid GlobalListValueUid { get; set; }
		public List<EntityReferenceDetail> ReferencingCategories { get; set; }
		public List<EntityReferenceDetail> ReferencingProducts { get; set; }
		public List<EntityReferenceDetail> ReferencingVariants { get; set; }
		public List<Guid> ReferencingGlobalListValues { get; set; }
    }
}
