/*
 * Reports what refers to one attribute, keyed by its Guid: the referencing categories, products
 * and variants as EntityReferenceDetail entries, and global list values only by Guid.
 */
using System;
using System.Collections.Generic;
using Struct.PIM.Api.Models.Shared;

namespace Struct.PIM.Api.Models.Attribute
{
    /// <summary>
    /// Lists start empty so an attribute with no references serializes them as empty.
    /// </summary>
    public class AttributeReferences
    {
        public AttributeReferences()
        {
            ReferencingCategories = new List<EntityReferenceDetail>();
            ReferencingProducts = new List<EntityReferenceDetail>();
            ReferencingVariants = new List<EntityReferenceDetail>();
            ReferencingGlobalListValues = new List<Guid>();
        }
        public Guid AttributeUid { get; set; }
        /// <summary>
        /// The public setters still let any list be replaced, even with null, after the constructor
        /// has run.
        /// </summary>
        public List<EntityReferenceDetail> ReferencingCategories { get; set; }
        public List<EntityReferenceDetail> ReferencingProducts { get; set; }
        public List<EntityReferenceDetail> ReferencingVariants { get; set; }
        public List<Guid> ReferencingGlobalListValues { get; set; }
    }
}
