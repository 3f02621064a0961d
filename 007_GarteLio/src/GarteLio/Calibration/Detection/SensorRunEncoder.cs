/*
 * Turns one row of float values into runs of consecutive samples above 0.5, each run recording its
 * length, the integer mean of its values scaled by 255, and its packed start position.
 */
using System;
using System.Collections.Generic;

namespace GarteLio.Calibration.Detection
{
    /// <summary>
    /// Encodes detected sensors as horizontal runs for efficient storage
    /// </summary>
    public class SensorRunEncoder
    {
        /// <summary>
        /// Converts sensor detections to horizontal runs
        /// </summary>
        public List<Run> GetRuns(float[] lValues, int width, int y, int startX = 0)
        {
            var runs = new List<Run>();

            // Null or empty input gives an empty list; otherwise lValues must hold at least startX
            // + width entries, because samples are read at startX + x.
            if (lValues == null || lValues.Length == 0)
                return runs;

            int runStart = -1;
            uint sum = 0;

            for (int x = 0; x < width; x++)
            {
                var actualX = startX + x;
                bool isSensor = lValues[actualX] > 0.5f;

                if (isSensor && runStart == -1)
                {
                    // Start of new run
                    runStart = x;
                    // Each sample is scaled to 0–255 and truncated before summing; Sum below
                    // stores the integer mean.
                    sum = (uint)(lValues[actualX] * 255);
                }
                else if (!isSensor && runStart != -1)
                {
                    var length = x - runStart;
                    // XY packs the absolute start x in the low 16 bits and y in the high 16 bits.
                    // Example: startX 10, values 0.2, 0.8, 0.9, 0.1 and y 3 give one run of length
                    // 2 with Sum (204 + 229) / 2 = 216 and XY 11 | 3 << 16 = 196619.
                    runs.Add(new Run
                    {
                        XS = (ushort)length,
                        YS = 1,
                        Sum = (uint)(sum / Math.Max(1, length)),
                        XY = (uint)((startX + runStart) | (y << 16))
                    });
                    // End of run
                    runStart = -1;
                    sum = 0;
                }
                else if (isSensor && runStart != -1)
                {
                    // Continue run
                    sum += (uint)(lValues[actualX] * 255);
                }
            }

            // Handle run at end of line
            if (runStart != -1)
            {
                // A run still open at the last sample ends at width.
                var length = width - runStart;
                runs.Add(new Run
                {
                    XS = (ushort)length,
                    YS = 1,
                    Sum = (uint)(sum / Math.Max(1, length)),
                    XY = (uint)((startX + runStart) | (y << 16))
                });
            }

            return runs;
        }
    }
}
