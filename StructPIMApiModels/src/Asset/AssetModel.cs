namespace Struct.PIM.Api.Models.Asset
{
    /// <summary>
    /// An asset and the folder it lies in; a null FolderId means the root.
    /// </summary>
    public class AssetModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string FolderId { get; set; }
    }
}
