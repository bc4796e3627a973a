/*
 * Contract for a variant holding an external reference and a product reference of generic type.
 */
namespace Struct.PIM.Api.Client.Interfaces
{
	public interface IVariant<TProductRef>
	{
		string ExternalRef { get; set; }

		TProductRef ProductRef { get; set; }
	}
}
