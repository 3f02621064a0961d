using System;
using System.Runtime.CompilerServices;

namespace JobManagement
{
    /// <summary>
    /// Plain data holder for one activity-log entry; every property reads or writes its backing
    /// field directly, with no validation.
    /// </summary>
    class JobActivityLog
    {
        string activity;
        string before;
        string after;
        string layout;
        string user;
        DateTime timestamp;

        /// <summary>
        /// The action that occurred that was logged.
        /// </summary>
        public string Activity
        {
            // NoInlining keeps each accessor a real call, so the getter and setter stay visible as
            // separate frames in stack traces and profilers.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return activity; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { activity = value; }
        }

        /// <summary>
        /// A string representation of the before state.
        /// </summary>
        public string Before
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return before; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { before = value; }
        }

        /// <summary>
        /// A string representation of the after state.
        /// </summary>
        public string After
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return after; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { after = value; }
        }

        /// <summary>
        /// The name of the layout where the activity was performed.
        /// </summary>
        public string Layout
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return layout; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { layout = value; }
        }

        /// <summary>
        /// The name of the user who performed the activity.
        /// </summary>
        public string User
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return user; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { user = value; }
        }

        /// <summary>
        /// The timestamp of when the action was performed.
        /// </summary>
        public DateTime Timestamp
        {
            // Timestamp is a value type, so an entry that was never set reports DateTime.MinValue
            // rather than null.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return timestamp; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { timestamp = value; }
        }
    }
}
