using System;
using System.Collections.Generic;
using System.Threading;

namespace Imaging
{
	/// <summary>
	/// While at least one parallel pass is registered, the thread pool keeps one worker thread per
	/// processor ready, so the passes do not wait for the pool to grow; the earlier minimum comes
	/// back when the last pass is removed.
	/// </summary>
	public static class ThreadPoolKeepAlive
	{
		private static readonly HashSet<CancellationTokenSource> running = new HashSet<CancellationTokenSource>();
		private static int savedWorkers;
		private static int savedPorts;

		public static void Add(CancellationTokenSource token)
		{
			lock (running)
			{
				if (running.Add(token) && running.Count == 1)
				{
					ThreadPool.GetMinThreads(out savedWorkers, out savedPorts);
					ThreadPool.SetMinThreads(Math.Max(savedWorkers, Environment.ProcessorCount), savedPorts);
				}
			}
		}

		public static void Remove(CancellationTokenSource token)
		{
			lock (running)
			{
				if (running.Remove(token) && running.Count == 0)
					ThreadPool.SetMinThreads(savedWorkers, savedPorts);
			}
		}
	}
}
