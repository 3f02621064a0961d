/*
 * Translates a local percentage for the current step into an overall percentage, using one
 * PercentTranslationRange per step, added in order. The caller sets the local percent, advances
 * currentStep with IncrementStep, and reads the combined value. Once the step passes the last
 * range, or when no ranges exist, the local percent is returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalvoTia
{
    [DebuggerDisplay("actual{GetActualPercentageDone()}, currentStep:{currentStep}, local:{currentPercentDone}")]
    public class MultiPercentDone
    {
        uint currentPercentDone;

        public struct PercentTranslationRange
        {
            IteratedRange range;
            public PercentTranslationRange(uint rangeStart, uint rangeEnd)
            {
                this.range = new IteratedRange(rangeStart, rangeEnd);
            }

            public uint GetTranslated(uint percent)
            {
                // Linear map from 0 to 100 onto first..last. Example: range (20, 60) with 50 gives
                // 20 + 40 * 0.5 = 40; 100 and above give last.
                if (percent >= 100) return range.last;
                if (percent <= 0) return range.first;
                return (uint)(range.first + ((float)range.last - range.first) * (percent * 0.01f));
            }
        }

        int currentStep;
        List<PercentTranslationRange> ranges;

        public MultiPercentDone()
        {
            currentStep = 0;
        }

        public MultiPercentDone(int splits)
        {
            currentStep = 0;
        }

        public void AddRange(PercentTranslationRange range)
        {
            if (ranges==null)
            {
                ranges = new List<PercentTranslationRange>();
            }
            ranges.Add(range);
        }

        public void IncrementStep()
        {
            currentStep += 1;
        }

        public void IncrementStep(IProgress<uint> iProgressHandler)
        {
            currentStep += 1;
            // currentPercentDone is not reset, so the report runs the last local percent through
            // the new step's range.
            if (iProgressHandler != null) iProgressHandler.Report(GetActualPercentageDone());
        }

        public void SetPercentageDone(uint percent)
        {
            currentPercentDone = percent;
        }

        public void SetPercentageDone(GarviZo.Unit.TParameter percent)
        {
            // The parameter's float value is scaled by 100 and truncated to a whole percent.
            SetPercentageDone((uint)((float)percent * 100.0f));
        }

        // Returns the total percentage done in all layers
        public uint GetActualPercentageDone()
        {
            uint res = 0;
            int totalRanges = (ranges != null) ? ranges.Count : 0;

            if (currentStep>=totalRanges)
            {
                return currentPercentDone;
            }

            for (int i = 0; i < currentStep; i++)
            {
                res = ranges[i].GetTranslated(100);
            }

            // The result is the current step's range applied to the local percent. Example: ranges
            // (0, 30) and (30, 100), step 1, local 50 gives 30 + 70 * 0.5 = 65.
            if (currentStep < totalRanges)
            {
                res = ranges[currentStep].GetTranslated(currentPercentDone);
            }
            return res;
        }
        public uint GetActualPercentageDone(uint percent)
        {
            currentPercentDone = percent;
            return GetActualPercentageDone();
        }
    }
}
