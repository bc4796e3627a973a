/*
 * Collects SegmentedLocalizedData entries, keyed by culture code and segment, through chained Set
 * calls and returns them as a list; Dimension stays unset.
 */
using System.Collections.Generic;
using System.Linq;

namespace Struct.PIM.Api.Models.Shared
{
	public class SegmentedLocalizedDataBuilder<T>
	{
		public SegmentedLocalizedDataBuilder()
		{
			Data = new Dictionary<string, SegmentedLocalizedData<T>>();
		}

		private Dictionary<string, SegmentedLocalizedData<T>> Data { get; set; }

		public SegmentedLocalizedDataBuilder<T> Set(string cultureCode, string segmendIdentifier, T value)
		{
			// The key is the culture code followed directly by the segment, so "en" and "web" give
			// "enweb", and Get must build the key the same way.
			if(!Data.ContainsKey(cultureCode + segmendIdentifier))
			{
				Data.Add((cultureCode + segmendIdentifier), new SegmentedLocalizedData<T> { CultureCode = cultureCode, Segment = segmendIdentifier, Data = value });
			}
			else
			{
				Data[cultureCode + segmendIdentifier].Data = value;
			}

			return this;
		}

		/// <summary>
		/// Returns default(T) when no entry has that combined key.
		/// </summary>
		public T Get(string cultureCode, string segmendIdentifier)
		{
			if(!Data.ContainsKey(cultureCode + segmendIdentifier))
			{
				return default(T);
			}

			return Data[cultureCode + segmendIdentifier].Data;
		}

		/// <summary>
		/// The items in the list are the builder's live entries, not copies.
		/// </summary>
		public List<SegmentedLocalizedData<T>> Result()
		{
			return Data.Values.ToList();
		}
	}
}
