/*
 * Describes a stored product: its id, creation and modification timestamps with the user string
 * for each, its product structure, an optional variation definition, and its archive state with an
 * optional reason Guid.
 */
using System;

namespace Struct.PIM.Api.Models.Product
{
    public class ProductModel
    {
        public int Id { get; set; }
        public DateTimeOffset Created { get; set; }
        public string CreatedBy { get; set; }
        public DateTimeOffset LastModified { get; set; }
        public string LastModifiedBy { get; set; }
        public Guid? VariationDefinitionUid { get; set; }
        public bool IsArchived { get; set; }
        public Guid? ArchiveReason { get; set; }
        public Guid ProductStructureUid { get; set; }
    }
}
