/*
 * Holds one value of type T for one culture code.
 */
namespace Struct.PIM.Api.Models.Shared
{
    public class LocalizedData<T>
    {
        public string CultureCode { get; set; }
        public T Data { get; set; }
    }
}
