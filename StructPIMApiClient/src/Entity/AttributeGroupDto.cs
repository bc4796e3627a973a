namespace Struct.PIM.Api.Client.Entity
{
    /// <summary>
    /// Represents a collection of attributes.
    /// </summary> 
    public class AttributeGroupDTO
    {
        /// <summary>
        /// Gets or sets the Id of the AttributeGroup
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the Alias of the AttributeGroup
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// Gets or sets the name of the AttributeGroup
        /// </summary>
        public TranslatedValue<string> Name { get; set; }

        /// <summary>
        /// Gets or sets the SortOrder of the AttributeGroup
        /// </summary>
        public int SortOrder { get; set; }
    }
}
