/*
 * Filters on one field, given by its Uid string, with an operator and an untyped value.
 */
namespace Struct.PIM.Api.Models.Shared
{
    public class FieldFilterModel
    {
		public string FieldUid { get; set; }
        public QueryOperator QueryOperator { get; set; }
		public object FilterValue { get; set; }
    }
}
