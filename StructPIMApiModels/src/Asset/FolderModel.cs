namespace Struct.PIM.Api.Models.Asset
{
    /// <summary>
    /// An asset folder; a null ParentId means a top-level folder.
    /// </summary>
    public class FolderModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ParentId { get; set; }
    }
}
