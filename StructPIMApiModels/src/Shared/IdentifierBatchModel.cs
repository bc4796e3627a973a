/*
 * Names an identifier by alias and lists the identifier strings to look up under it.
 */
using System.Collections.Generic;

namespace Struct.PIM.Api.Models.Shared
{
    public class IdentifierBatchModel
    {
        public string IdentifierAlias { get; set; }
        public List<string> Identifiers { get; set; }
    }
}
