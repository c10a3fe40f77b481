using System.Collections.Generic;

namespace BrivaVia
{
	/// <summary>
	/// Draws an item with a probability proportional to its weight.
	/// </summary>
	public class WeightedRandom<T>
	{
		List<T> items = new List<T>();
		List<float> weights = new List<float>();
		float totalWeight;

		public void AddWeight(T item, float weight)
		{
			items.Add(item);
			weights.Add(weight);
			totalWeight += weight;
		}

		public T Next()
		{
			float roll = UnityEngine.Random.Range(0f, totalWeight);
			for (int i = 0; i < items.Count; i++)
			{
				if (roll < weights[i])
				{
					return items[i];
				}
				roll -= weights[i];
			}
			// The float range includes its maximum, which lands here.
			return items[items.Count - 1];
		}
	}
}
