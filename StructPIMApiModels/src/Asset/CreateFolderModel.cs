namespace Struct.PIM.Api.Models.Asset
{
    /// <summary>
    /// Name and parent of a folder to create.
    /// </summary>
    public class CreateFolderModel
    {
        public string Name { get; set; }
        public string ParentId { get; set; }
    }
}
