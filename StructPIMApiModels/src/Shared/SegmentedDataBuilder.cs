/*
 * Collects one SegmentedData entry per segment through chained Set calls and returns the entries
 * as a list; this builder never sets Dimension.
 */
using System.Collections.Generic;
using System.Linq;

namespace Struct.PIM.Api.Models.Shared
{
	public class SegmentedDataBuilder<T>
	{
		public SegmentedDataBuilder()
		{
			Data = new Dictionary<string, SegmentedData<T>>();
		}

		private Dictionary<string,SegmentedData<T>> Data { get; set; }

		/// <summary>
		/// Setting a segment that is already present replaces only its data.
		/// </summary>
		public SegmentedDataBuilder<T> Set(string segmendIdentifier, T value)
		{
			if(!Data.ContainsKey(segmendIdentifier))
			{
				Data.Add(segmendIdentifier, new SegmentedData<T> { Segment = segmendIdentifier, Data = value });
			}
			else
			{
				Data[segmendIdentifier].Data = value;
			}

			return this;
		}

		/// <summary>
		/// Returns default(T) for a segment that was never set.
		/// </summary>
		public T Get(string segmendIdentifier)
		{
			if(!Data.ContainsKey(segmendIdentifier))
			{
				return default(T);
			}

			return Data[segmendIdentifier].Data;
		}

		/// <summary>
		/// The items in the list are the builder's own objects, so later Set calls on an existing
		/// segment change them.
		/// </summary>
		public List<SegmentedData<T>> Result()
		{
			return Data.Values.ToList();
		}
	}
}
