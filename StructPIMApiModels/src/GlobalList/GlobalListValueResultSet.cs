/*
 * Returns one page of global list values, untyped or typed as T, with the total count, the count
 * remaining and the Uid of the last value; LastId here is a nullable Guid, unlike the int LastId
 * in PagedResultSet.
 */
using System;
using System.Collections.Generic;

namespace Struct.PIM.Api.Models.GlobalList
{
    public class GlobalListValueResultSet
    {
        public int Total { get; set; }
        public int Remaining { get; set; }
        public Guid? LastId { get; set; }
        public IEnumerable<GlobalListValue> GlobalListValues { get; set; }
    }

	public class GlobalListValueResultSet<T>
	{
		public int Total { get; set; }
		public int Remaining { get; set; }
		public Guid? LastId { get; set; }
		public IEnumerable<GlobalListValue<T>> GlobalListValues { get; set; }
	}
}
