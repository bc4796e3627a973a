/*
 * A query made of a flat list of field filters.
 */
using System.Collections.Generic;

namespace Struct.PIM.Api.Models.Shared
{
    public class SimpleQueryModel : QueryModel
    {
        public List<FieldFilterModel> Filters { get; set; }
    }
}
