/*
 * Carries the culture code and name used to add a language.
 */
namespace Struct.PIM.Api.Models.Language
{
    public class AddLanguageModel
    {
        public string CultureCode { get; set; }
        public string Name { get; set; }
    }
}
