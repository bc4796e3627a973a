namespace Struct.PIM.Api.Models.Asset
{
    /// <summary>
    /// New name and parent of a folder.
    /// </summary>
    public class UpdateFolderModel
    {
        public string Name { get; set; }
        public string ParentId { get; set; }
    }
}
