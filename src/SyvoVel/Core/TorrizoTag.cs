/*
 * Attaches one value per object in a weak table. Set replaces any earlier value, and Get returns
 * null when the value is absent or of another type.
 */
using System.Runtime.CompilerServices;

namespace SyvoVel.Core
{
	public static class TorrizoTag
	{
		private static readonly ConditionalWeakTable<object, object> _tags = new();

		public static void Set(object target, object val)
		{
			_tags.Remove(target); // Clear old data if exists
			_tags.Add(target, val);
		}

		public static T Get<T>(object target) where T : class
		{
			if (_tags.TryGetValue(target, out object val))
				return val as T;
			return null;
		}
	}
}
