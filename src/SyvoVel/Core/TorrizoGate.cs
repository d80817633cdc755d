using System;
using System.Threading;

namespace SyvoVel.Core
{
	public class TorrizoGate
	{
		/// <summary>
		/// 1 while an action runs; callers arriving then are dropped, not queued.
		/// </summary>
		private int _isBusy;
		/// <summary>
		/// Only records that something came in; the caller's own action is discarded and the
		/// running action is repeated instead.
		/// </summary>
		private int _hasPending; // Tracks if an event occurred while busy


		public void Execute(Action action)
		{
			// 1. Try to acquire the lock. 
			// Exchange returns the PREVIOUS value. 
			// If it's 1, someone else is working.
			if (Interlocked.Exchange(ref _isBusy, 1) == 1)
			{
				// 2. Mark that we have a pending event to process
				Interlocked.Exchange(ref _hasPending, 1);
				return; // Exit gracefully
			}

			try
			{
				// Repeats the current action until no call arrived during the last run, e.g. two
				// blocked calls cause one rerun.
				do
				{
					// Reset the pending flag before running the action
					Interlocked.Exchange(ref _hasPending, 0);
					action();

					// 3. After the action, check if _hasPending became 1.
					// If it did, the loop repeats so that the 'pending' event 
					// actually gets its turn.
				}
				while (Interlocked.CompareExchange(ref _hasPending, 0, 0) == 1);
			}
			finally
			{
				// 4. Only release when we are absolutely sure nothing is pending.
				Interlocked.Exchange(ref _isBusy, 0);
			}
		}
	}
}
