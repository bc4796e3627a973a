using System.Collections.Generic;
using Struct.PIM.Api.Models.Shared;

namespace Struct.PIM.Api.Models.Catalogue
{
    /// <summary>
    /// One page of categories.
    /// </summary>
    public class CategoriesResultSet : PagedResultSet
    {
        public List<CategoryModel> Categories { get; set; }
    }
}
