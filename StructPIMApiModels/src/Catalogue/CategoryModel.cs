namespace Struct.PIM.Api.Models.Catalogue
{
    /// <summary>
    /// A category of a catalogue; a null ParentId means a top-level category.
    /// </summary>
    public class CategoryModel
    {
        public int Id { get; set; }
        public int? ParentId { get; set; }
        public string Name { get; set; }
    }
}
