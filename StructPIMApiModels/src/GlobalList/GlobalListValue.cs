/*
 * Carries one global list value with its Uid and optional sort order, either as an untyped object
 * or, in the generic form, as a typed T.
 */
using System;

namespace Struct.PIM.Api.Models.GlobalList
{
    public class GlobalListValue
    {
        public Guid Uid { get; set; }
        public int? SortOrder { get; set; }
        public object Value { get; set; }
    }
    
    public class GlobalListValue<T>
    {
        public Guid Uid { get; set; }
        public int? SortOrder { get; set; }
        public T Value { get; set; }
    }
}
