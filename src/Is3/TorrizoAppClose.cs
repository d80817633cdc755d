/*
 * Keeps close-time options for an object as a tag attached to it through TorrizoTag. fnModify
 * fetches the attached instance, attaching a new one first when none is there, then applies the
 * optional change to it.
 */
using System;
using SyvoVel.Core;

namespace Is3
{
	public class TorrizoAppClose
	{

		public bool AskRemoveSignInInfo { get; set; }
		public static TorrizoAppClose fnGet(object bundan)
		{
			return (TorrizoTag.Get<TorrizoAppClose>(bundan));
		}
		public static void fnSet(object buna, TorrizoAppClose instance)
		{
			TorrizoTag.Set(buna, instance);
		}
		public static void fnModify(object bundan, Action<TorrizoAppClose> fn_modify)
		{
			var cepte = fnGet(bundan);
			if (cepte == null)
			{
				cepte = new TorrizoAppClose();
				fnSet(bundan, cepte);
			}
			if (fn_modify != null)
			{
				fn_modify(cepte);
			}
		}
	}
}
