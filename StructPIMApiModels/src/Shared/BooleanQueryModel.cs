/*
 * Combines sub-queries, each a QueryModel that may itself be boolean, so queries can nest into a
 * tree.
 */
using System.Collections.Generic;

namespace Struct.PIM.Api.Models.Shared
{
	public class BooleanQueryModel : QueryModel
	{
		public List<QueryModel> SubQueries { get; set; }
	}
}
