using System;
using System.Collections.Generic;

namespace Struct.PIM.Api.Models.Product
{
    /// <summary>
    /// Typed twin of CreateProductModel, used for generated API examples.
    /// </summary>
    public class CreateProductModel<T>
    {
        public Guid ProductStructureUid { get; set; }
        public Guid? VariationDefinitionUid { get; set; }
        
        public List<int> CategoryIds { get; set; }
        public int? PrimaryCategoryId { get; set; }

        // Type needs to be the expected structure of the values of the product, this is needed for SWAGGER to generate examples in the interface
        public T Values { get; set; }
    }
}
