namespace Struct.PIM.Api.Models.Attribute
{
    /// <summary>
    /// A group of attributes; the id is given by the service.
    /// </summary>
    public class AttributeGroup
    {
        public int Id { get; set; }
        public string Alias { get; set; }
    }
}
