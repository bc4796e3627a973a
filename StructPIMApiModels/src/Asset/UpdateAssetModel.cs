namespace Struct.PIM.Api.Models.Asset
{
    /// <summary>
    /// New name and folder of an asset.
    /// </summary>
    public class UpdateAssetModel
    {
        public string Name { get; set; }
        public string FolderId { get; set; }
    }
}
