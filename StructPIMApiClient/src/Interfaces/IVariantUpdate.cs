/*
 * Contract for a variant update that carries only an external reference.
 */
namespace Struct.PIM.Api.Client.Interfaces
{
	public interface IVariantUpdate
	{
		string ExternalRef { get; set; }
	}
}
