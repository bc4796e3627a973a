/*
 * Describes a stored language by its int id, culture code and name.
 */
namespace Struct.PIM.Api.Models.Language
{
    public class LanguageModel
    {
        public int Id { get; set; }
        public string CultureCode { get; set; }
        public string Name { get; set; }
    }
}
