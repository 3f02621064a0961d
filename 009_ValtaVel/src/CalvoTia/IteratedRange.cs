/*
 * Represents a run of unsigned integers between two endpoints that may be given in either order.
 * Count, enumeration and containment all work from the smaller and the larger endpoint. Forward
 * enumeration excludes the larger end, but Contains and the reverse enumerator include it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalvoTia
{
    [DebuggerStepThrough]
    [DebuggerDisplay("[{first}, {last})")]
    public struct IteratedRange : IEnumerable<uint>
    {
        public uint first;
        public uint last;
        public uint Count
        {
            get { return Math.Max(first, last) - Math.Min(first, last); }
            // Keeps the smaller endpoint and moves the other. Example: (5, 2) with Count set to 4
            // becomes first 6, last 2; with equal endpoints, first moves.
            set { if (first < last) last = first + value; else first = last + value; }
        }
        /// <summary>
        /// Both ends are uint.MaxValue, so Count is 0.
        /// </summary>
        public static readonly IteratedRange Invalid = new IteratedRange(uint.MaxValue, uint.MaxValue);
        public IteratedRange(uint begin, uint end)
        {
            first = begin;
            last = end;
        }

        public double T(uint value)
        {
            // Example: for (10, 20), 15 gives 0.5. The checks come before the division, so equal
            // endpoints never divide by zero; a reversed range yields only 0 or 1.
            if (value <= first) return 0;
            if (value >= last) return 1;
            return (double)(value - first) / (double)(last - first);
        }


        public bool Contains(uint value)
        {
            if (first <= last)
            {
                return ((first <= value) && (value <= last));
            }
            else
            {
                return ((last <= value) && (value <= first));
            }
        }

        public IEnumerator<uint> GetEnumerator()
        {
            // Yields from the smaller endpoint up to, but not including, the larger; (5, 2) gives
            // 2, 3, 4, and equal endpoints give nothing.
            if (first < last)
            {
                for (uint i = first; i < last; i += 1)
                {
                    yield return (i);
                }
            }
            else
            {
                for (uint i = last; i < first; i += 1)
                {
                    yield return (i);
                }
            }
            yield break;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator GetReverseEnumerator()
        {
            if (first < last)
            {
                for (uint i = last; i >= first; i -= 1)
                {
                    yield return (i);
                    // Stops at zero, because decrementing a uint 0 wraps to uint.MaxValue, which
                    // would still pass the loop test.
                    if (i == 0) break;
                }
            }
            else
            {
                for (uint i = first; i >= last; i -= 1)
                {
                    yield return (i);
                    if (i == 0) break;
                }
            }
            yield break;
        }

        public override string ToString() => string.Format("{0}-{1}", first, last);
    }

}
