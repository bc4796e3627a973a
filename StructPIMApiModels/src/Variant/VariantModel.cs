/*
 * Describes a stored variant: its id, parent product id and sort order, creation and modification
 * timestamps with user strings, archive state with an optional reason, its product structure, and
 * the Guids of its defining attributes.
 */
using System;
using System.Collections.Generic;

namespace Struct.PIM.Api.Models.Variant
{
    public class VariantModel
    {
        public int Id { get; set; }
        public int ProductId { get; set; }
        public int SortOrder { get; set; }
        public DateTimeOffset Created { get; set; }
        public string CreatedBy { get; set; }
        public DateTimeOffset LastModified { get; set; }
        public string LastModifiedBy { get; set; }
        public bool IsArchived { get; set; }
        public Guid? ArchiveReason { get; set; }
        public Guid ProductStructureUid { get; set; }
        public List<Guid> DefiningAttributes { get; set; }
    }
}
