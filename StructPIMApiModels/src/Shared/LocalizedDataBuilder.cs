/*
 * Collects one LocalizedData entry per culture code through chained Set calls, then hands the
 * entries out as a list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Struct.PIM.Api.Models.Shared
{
	public class LocalizedDataBuilder<T>
	{
		public LocalizedDataBuilder()
		{
			Data = new Dictionary<string, LocalizedData<T>>();
		}

		private Dictionary<string,LocalizedData<T>> Data { get; set; }

		/// <summary>
		/// Setting a culture code that is already present overwrites that entry's data instead of
		/// adding a second entry, and returning this lets calls chain.
		/// </summary>
		public LocalizedDataBuilder<T> Set(string cultureCode, T value)
		{
			if(!Data.ContainsKey(cultureCode))
			{
				Data.Add(cultureCode, new LocalizedData<T> { CultureCode = cultureCode, Data = value });
			}
			else
			{
				Data[cultureCode].Data = value;
			}

			return this;
		}

		/// <summary>
		/// Returns default(T), such as null or 0, for a culture code that was never set.
		/// </summary>
		public T Get(string cultureCode)
		{
			if(!Data.ContainsKey(cultureCode))
			{
				return default(T);
			}

			return Data[cultureCode].Data;
		}

		/// <summary>
		/// The list is new, but its items are the builder's own entries, so a later Set changes
		/// data in a list already returned.
		/// </summary>
		public List<LocalizedData<T>> Result()
		{
			return Data.Values.ToList();
		}
	}
}
