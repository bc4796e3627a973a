/*
 * Contract for a product group identified by an alias and an external reference.
 */
namespace Struct.PIM.Api.Client.Interfaces
{
	public interface IProductGroup
	{
		string Alias { get; set; }

		string ExternalRef { get; set; }
	}
}
