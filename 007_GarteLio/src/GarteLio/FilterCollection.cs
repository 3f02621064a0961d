/*
 * Collects numeric, date and single-value filters for slabtribute queries. Each Add appends a
 * Filter to NumericFilters and a (type, key) pair to searchFilters in the same step, so the two
 * lists stay index-aligned. NotQuerys lists each filter's negation flag in that same order. The
 * nested Filter holds an inclusive Min/Max range with a negation flag and tests values or other
 * filters against it after clamping their magnitudes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarteLio
{
    public class FilterCollection
    {
        public List<bool> NotQuerys => NumericFilters.Select(item => item.NotQuery).ToList();
        public List<Filter> NumericFilters { get; private set; }
        private List<Tuple<SlabtributeQuery.FilterType, double>> searchFilters;

        public List<SlabtributeQuery.NumericRange> NumericRanges => GetNumericRanges();

        public FilterCollection()
        {
            NumericFilters = new List<Filter>();
            searchFilters = new List<Tuple<SlabtributeQuery.FilterType, double>>();
        }

        public void Add(SlabtributeQuery.FilterType type, List<SlabtributeQuery.NumericRange> numericRange)
        {
            numericRange.ForEach(range =>
            {
                // A range is negated only when its notCheck is NOT; its Min is the lookup key.
                NumericFilters.Add(new Filter(range.Min, range.Max, range.notCheck == SlabtributeQuery.RangeNotCheck.NOT));
                searchFilters.Add(new Tuple<SlabtributeQuery.FilterType, double>(type, range.Min));
            });
        }

        public void Add(SlabtributeQuery.FilterType type, List<SlabtributeQuery.DateRange> numericRange)
        {
            numericRange.ForEach(range =>
            {
                // Dates are compared as tick counts, and a missing bound becomes an open float
                // extreme.
                NumericFilters.Add(new Filter(
                    range.DateMin.HasValue ? range.DateMin.Value.Ticks : float.MinValue, 
                    range.DateMax.HasValue ? range.DateMax.Value.Ticks : float.MaxValue, 
                    range.notCheck == SlabtributeQuery.RangeNotCheck.NOT
                    ));
                // A missing start date is keyed as -1.
                searchFilters.Add(new Tuple<SlabtributeQuery.FilterType, double>(type, range.DateMin.HasValue ? range.DateMin.Value.Ticks : -1));
            });
        }

        public void Add(SlabtributeQuery.FilterType type, double number)
        {
            // A single value becomes a point range with Min equal to Max, never negated.
            var range = new Filter(number, false);
            NumericFilters.Add(range);
            searchFilters.Add(new Tuple<SlabtributeQuery.FilterType, double>(type, number));
        }

        private List<double> GetValues(SlabtributeQuery.FilterType type)
        {
            // Keys of one type in ascending order, e.g. keys 5 then 2 give [2, 5].
            return searchFilters.Where(filter => filter.Item1 == type).Select(filter => filter.Item2).OrderBy(val => val).ToList();
        }

        private List<SlabtributeQuery.NumericRange> GetNumericRanges()
        {
            // Every read of NumericRanges builds a new empty list.
            return new List<SlabtributeQuery.NumericRange>();
        }

        private List<Filter> GetFilters(List<double> values, List<double> bounds)
        {
            var ret = new List<Filter>();

            // values must be non-empty, or the index -1 read throws ArgumentOutOfRangeException.
            var ra = values.Count - 1;

            var foo = values[ra];
            // The loop below turns this into a point filter at the last value, e.g. [2, 5] gives
            // Filter(5, 5, false).
            ret.Add(new Filter(float.MaxValue, foo, false));

            var result = new List<Filter>();
            foreach (var filter in ret)
            {
                var max = filter.Max == float.MinValue ? filter.Min : filter.Max;
                var min = filter.Min == float.MaxValue ? max : filter.Min;
                result.Add(new Filter(min, max, filter.Max == float.MinValue));
            }

            return result;
        }

        /// <summary>
        /// Each pass replaces every entry with the smaller of it and the current value, e.g. [3, 1,
        /// 4] gives [1, 4]: the overall minimum, then the last value. One value v gives [v, v]; an
        /// empty list gives an empty list.
        /// </summary>
        private List<double> DistinctBoundries(List<double> values, bool initial)
        {
            var ret = new List<double>();

            var index = 0;
            foreach (var val in values)
            {
                if (index == 0)
                {
                    ret.Add(val);
                }
                if (index == values.Count - 1)
                {
                    ret.Add(val);
                }

                var newRet = new List<double>();
                foreach (var num in ret)
                {
                    if (val > num) newRet.Add(num);
                    if (val < num) newRet.Add(val);
                    if(val == num) newRet.Add(num);
                }

                ret = newRet;

                index++;
            }
            return ret;
        }

        public class Filter
        {
            public bool IsRange => true;

            public double Max { get; set; }
            public double Min { get; set; }

            public bool NotQuery { get; private set; }

            /// <summary>
            /// Sentinel bounds used by the clamp and by Combine.
            /// </summary>
            public static readonly float MinValue = -3.4e38f;
            public static readonly float MaxValue = 3.4e38f;

            public Filter(double value, bool notQuery)
            {
                Max = value;
                Min = value;
                NotQuery = notQuery;
            }

            public Filter(double min, double max, bool notQuery)
            {
                Min = min;
                Max = max;
                NotQuery = notQuery;
            }

            private void MaxMinValueCheck(ref double value)
            {
                // Records whether the value equals a sentinel exactly before clamping.
                var state = value == MaxValue ? 1 : (value == MinValue ? -1 : 0);

                // Keeps the sign and limits the magnitude to between 3.4e-38 and 3.4e38, e.g. 1e40
                // becomes about 3.4e38 and -1e-50 becomes about -3.4e-38; zero stays zero because
                // Math.Sign(0) is 0.
                value = Math.Sign(value) * Math.Min(Math.Max(Math.Abs(value), 3.4e-38f), 3.4e38f);
                value = value == 0 && state != 0 ? state : value;
            }

            public bool Contains(double val)
            {
                // val is a local copy, so the caller's value is unchanged; both bounds are
                // inclusive.
                MaxMinValueCheck(ref val);

                return val <= Max && val >= Min;
            }

            public bool Contains(Filter filter)
            {
                var otherMax = filter.Max;
                var otherMin = filter.Min;
                // Only the other filter's bounds are clamped; this filter's own bounds are
                // compared as stored.
                MaxMinValueCheck(ref otherMin);
                MaxMinValueCheck(ref otherMax);

                return otherMax <= Max && otherMin >= Min;
            }

            public bool Intersect(Filter filter)
            {
                var otherMax = filter.Max;
                var otherMin = filter.Min;
                MaxMinValueCheck(ref otherMin);
                MaxMinValueCheck(ref otherMax);

                // Touching endpoints count as overlap, e.g. [1, 3] and [3, 5] intersect.
                return otherMax >= Min && otherMin <= Max;
            }

            public bool Combine(Filter filter)
            {
                var otherMax = filter.Max;
                var otherMin = filter.Min;
                MaxMinValueCheck(ref otherMin);
                MaxMinValueCheck(ref otherMax);

                // Merges only when the other range ends exactly one below this Min, e.g. this [5,
                // 9] and other [2, 4] makes Min 2; the unclamped filter.Min is stored.
                if(otherMax == Min - 1)
                {
                    if (Min == MinValue)
                        Min = MinValue;
                    else
                        Min = filter.Min;
                    return true;
                }
                else if(otherMin == Max + 1)
                {
                    // Mirror case: the other range starts one above Max, so Max grows unless it is
                    // already the sentinel.
                    if (Max == MaxValue)
                        Max = MaxValue;
                    else
                        Max = filter.Max;
                    return true;
                }
                else
                {
                    // Overlapping or distant ranges are left unchanged.
                    return false;
                }
            }
        }
    }
}
