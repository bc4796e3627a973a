/*
 * Returns a page of variants with the total, remaining and last id counters from PagedResultSet.
 */
using System.Collections.Generic;
using Struct.PIM.Api.Models.Shared;

namespace Struct.PIM.Api.Models.Variant
{
    public class VariantsResultSet : PagedResultSet
    {
        public List<VariantModel> Variants { get; set; }
    }
}
