namespace Struct.PIM.Api.Client.Entity
{
    /// <summary>
    /// Controls how an ItemId is matched when a variant is looked up.
    /// </summary>
    public enum VariantUpdateSearchOption
    {
        /// <summary>
        /// Will only return a value, if the ItemId is an actual variant
        /// </summary>
        ConsiderVariantOnly,

        /// <summary>
        /// Will return if the variant _or_ the base product exists
        /// </summary>
        ConsiderVariantAndProduct,
    }
}
