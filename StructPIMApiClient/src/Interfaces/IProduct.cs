/*
 * Contract for a product model that is generic over its product group type, carrying references,
 * type and configuration aliases, its groups with a primary one, and a delete flag.
 */
namespace Struct.PIM.Api.Client.Interfaces
{
	using System.Collections.Generic;

	public interface IProduct<TProductGroup>
	{
		bool DeleteNonPresentProductGroupsWithRefKey { get; set; }

		string ConfigurationAlias { get; set; }

		string ProductTypeAlias { get; set; }

		string RefKey { get; set; }

		List<TProductGroup> ProductGroups { get; set; }

		TProductGroup PrimaryProductGroup { get; set; }

		string ExternalRef { get; set; }
	}
}
