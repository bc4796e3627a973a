/*
 * Identifies a reference as an entity id plus the Uid of the attribute that holds it.
 */
using System;

namespace Struct.PIM.Api.Models.Shared
{
    public class EntityReferenceDetail
    {
        public int EntityId { get; set; }
        public Guid AttributeUid { get; set; }
    }
}
