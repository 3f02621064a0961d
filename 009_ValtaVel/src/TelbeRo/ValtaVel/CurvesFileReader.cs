/*
 * Reads up to two curves from a binary file: a leading 16-bit length, then, for each curve, a
 * channel index and 4-byte input/output points. A failure on the first curve propagates; a failure
 * on the second is caught, so only the first curve is returned.
 */
namespace TelbeRo.ValtaVel;

using System;
using System.Collections.Generic;
using System.IO;

public class CurvesFileReader
{
    public static List<Curve> ReadCurvesFromFile(string filePath)
    {
        short curveCount;
        List<Curve> curves;
        long position;
        using (var reader = new BinaryReader(File.Open(filePath, FileMode.Open, FileAccess.Read)))
        {
            // SwapLowBytes swaps the value's two bytes; for example, file bytes 00 08 read as 2048
            // and swap to 8. The same value feeds both ReadCurve calls.
            curveCount = reader.ReadInt16();
            curves = new List<Curve>();
            CurvesFileReader.ReadCurve(reader, CurvesFileReader.SwapLowBytes((int)curveCount), curves);
            position = reader.BaseStream.Position;
            try
            {
                CurvesFileReader.ReadCurve(reader, CurvesFileReader.SwapLowBytes((int)curveCount), curves);
            }
            catch (Exception)
            {
                reader.BaseStream.Seek(position, SeekOrigin.Begin);
            }
        }
        return curves;
    }

    private static short SwapBytes(short value)
    {
        return (short)(((value & 0xFF) << 8) | ((value >> 8) & 0xFF));
    }

    private static int SwapLowBytes(int value)
    {
        return ((value & 0xFF) << 8) | ((value >> 8) & 0xFF);
    }

    private static void ReadCurve(BinaryReader reader, int length, List<Curve> curves)
    {
        // A length of 65280 or more throws; a length of zero reads nothing and adds no curve.
        if (length >= 65280)
        {
            throw new InvalidDataException();
        }
        if (length > 0)
        {
            short channelIndex;
            Curve item;
            channelIndex = reader.ReadInt16();
            item = new Curve
            {
                ChannelIndex = (int)channelIndex
            };
            // The length's bytes are swapped back before ReadPoints, so the loop counts down the
            // value as originally read from the file.
            CurvesFileReader.ReadPoints(reader, CurvesFileReader.SwapBytes((short)length), item);
            // The curve is added only after all its points are read, so a throw partway through
            // leaves it out of the list.
            curves.Add(item);
        }
    }

    private static void ReadPoints(BinaryReader reader, short byteCount, Curve curve)
    {
        curve.Points = new List<CurvePoint>();
        // Each point consumes 4 bytes, and a remainder under 4 is not read; for example, 10 gives
        // two points. A negative count reads no points.
        while (byteCount >= 4)
        {
            var curvePoint = new CurvePoint()
            {
                Input = reader.ReadInt16(),
                Output = reader.ReadInt16()
            };
            curve.Points.Add(curvePoint);
            byteCount = (short)((int)byteCount - 4);
        }
    }
}
