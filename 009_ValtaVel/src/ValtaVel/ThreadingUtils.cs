using System;
using System.Threading;

namespace ValtaVel
{
    /// <summary>
    /// Runs a delegate on an object handed to it, either as it is or under the object's lock, so
    /// the callers of the unified buffers say once which data an action works on.
    /// </summary>
    public static class ThreadingUtils
    {
        public static void LockedThreadExecute<T>(T target, Action<T> action) where T : class
        {
            lock (target)
            {
                action(target);
            }
        }

        public static TResult LockedThreadExecute<T, TResult>(T target, Func<T, TResult> action) where T : class
        {
            lock (target)
            {
                return action(target);
            }
        }

        public static void ThreadExecute<T>(T target, Action<T> action)
        {
            action(target);
        }

        public static void ThreadExecute<T1, T2>(T1 first, T2 second, Action<T1, T2> action)
        {
            action(first, second);
        }

        public static void MonitorEnter(object target)
        {
            Monitor.Enter(target);
        }

        public static void MonitorExit(object target)
        {
            Monitor.Exit(target);
        }

        /// <summary>
        /// Runs the action only if the lock is free; false when it is taken or the action refused
        /// the entry (a dictionary that already holds the key).
        /// </summary>
        public static bool MonitorTryEnter<T>(T target, Action<T> action) where T : class
        {
            if (!Monitor.TryEnter(target))
                return false;

            try
            {
                action(target);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
            finally
            {
                Monitor.Exit(target);
            }
        }
    }
}
