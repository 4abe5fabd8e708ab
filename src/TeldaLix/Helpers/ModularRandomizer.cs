using System.Collections.Generic;

namespace TeldaLix.Helpers
{
	/// <summary>
	/// Draws values at random, each with the chance of its priority among the values still allowed.
	/// A value may be drawn maxCount times unless it is unlimited; a value not drawn gains priorityStep.
	/// </summary>
	public class ModularRandomizer<T>
	{
		private class Entry
		{
			public T value;
			public int maxCount;
			public float priority;
			public float priorityStep;
			public bool unlimited;

			public int count;
			public float currentPriority;

			public bool allowed { get { return (unlimited || count < maxCount) && currentPriority > 0f; } }
		}

		private List<Entry> entries = new List<Entry>();

		public void Add(T value, int maxCount, float priority, float priorityStep, bool unlimited)
		{
			Entry entry = new Entry();

			entry.value = value;
			entry.maxCount = maxCount;
			entry.priority = priority;
			entry.priorityStep = priorityStep;
			entry.unlimited = unlimited;

			entries.Add(entry);
		}

		public void Initialize()
		{
			foreach(Entry entry in entries)
			{
				entry.count = 0;
				entry.currentPriority = entry.priority;
			}
		}

		public T GetRandom()
		{
			float total = 0f;
			Entry picked = null;

			foreach(Entry entry in entries)
			{
				if(entry.allowed)
				{
					total += entry.currentPriority;
				}
			}

			float roll = UnityEngine.Random.value * total;

			foreach(Entry entry in entries)
			{
				if(entry.allowed)
				{
					picked = entry;
					roll -= entry.currentPriority;

					if(roll < 0f)
					{
						break;
					}
				}
			}

			if(picked == null)
			{
				return default(T);
			}

			foreach(Entry entry in entries)
			{
				if(entry != picked)
				{
					entry.currentPriority += entry.priorityStep;
				}
			}

			picked.count++;
			picked.currentPriority = picked.priority;

			return picked.value;
		}
	}
}
