namespace Struct.PIM.Api.Models.Variant
{
    /// <summary>
    /// Typed twin of CreateVariantModel, so the expected value shape shows up in generated API
    /// examples.
    /// </summary>
    public class CreateVariantModel<T>
    {
        public int ProductId { get; set; }
        public int? SortOrder { get; set; }
        // Type needs to be the expected structure of the values of the variant, this is needed for SWAGGER to generate examples in the interface
        public T Values { get; set; }
    }
}
