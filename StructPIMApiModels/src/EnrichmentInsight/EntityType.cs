namespace Struct.PIM.Api.Models.EnrichmentInsight
{
    /// <summary>
    /// The kind of entity an insight setup applies to.
    /// </summary>
    public enum EntityType
    {
        Product,
        Variant,
        Category
    }
}
