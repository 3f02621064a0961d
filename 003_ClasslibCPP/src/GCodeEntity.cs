using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using GarviZo;
using PririRen;

/// <summary>
/// One move of a G-code program: the geometry it traces and the position, feed and motion mode it
/// leaves behind for the next line.
/// </summary>
public class GCodeEntity
{
	public IBasicGeometry geometry;

	public bool transformable;

	public int fileOffset;

	public int lineNumber;

	public double feedrate;

	/// <summary>The modal motion code (0 rapid, 1 feed, 2 clockwise arc, 3 counterclockwise arc).</summary>
	public int motion;

	public bool WasOutput;

	public double Xvalue, Yvalue, Zvalue;

	static readonly Regex word = new Regex(@"([A-Z])\s*([-+]?(?:\d+\.?\d*|\.\d+))", RegexOptions.IgnoreCase);

	/// <summary>
	/// transformable is marshalled as a one-byte value (U1) at the native boundary.
	/// </summary>
	public GCodeEntity(IBasicGeometry geometry, int fileOffset, int lineNumber, double feedrate, [MarshalAs(UnmanagedType.U1)] bool transformable)
	{
		this.transformable = transformable;
		this.geometry = geometry;
		this.fileOffset = fileOffset;
		this.lineNumber = lineNumber;
		this.feedrate = feedrate;
	}

	/// <summary>
	/// Reads lines until one moves the tool and puts that move in entity: a line for G0/G1, an arc
	/// about the I/J offsets from the start for G2 (clockwise) and G3 (counterclockwise). Position,
	/// feed and motion mode carry over from the entity given (none: the origin, G0). Returns false
	/// at the end of the stream.
	/// </summary>
	public static bool GetLine(StreamReader reader, ref GCodeEntity entity)
	{
		var last = entity;
		double x = last?.Xvalue ?? 0, y = last?.Yvalue ?? 0, z = last?.Zvalue ?? 0, feed = last?.feedrate ?? 0;
		int motion = last?.motion ?? 0, number = last?.lineNumber ?? 0;
		string line;
		while ((line = reader.ReadLine()) != null)
		{
			number++;
			line = Regex.Replace(line, @"\(.*?\)|;.*$|'.*$", "");
			double nx = x, ny = y, nz = z, i = 0, j = 0;
			bool moves = false;
			foreach (Match m in word.Matches(line))
			{
				var value = double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
				switch (char.ToUpperInvariant(m.Groups[1].Value[0]))
				{
					case 'G': if (value >= 0 && value <= 3 && value == (int)value) motion = (int)value; break;
					case 'X': nx = value; moves = true; break;
					case 'Y': ny = value; moves = true; break;
					case 'Z': nz = value; moves = true; break;
					case 'I': i = value; moves = true; break;
					case 'J': j = value; moves = true; break;
					case 'F': feed = value; break;
				}
			}
			if (!moves)
				continue;
			var start = new BasicPoint(x, y, z);
			var end = new BasicPoint(nx, ny, nz);
			IBasicGeometry geometry = motion < 2 ? new BasicLine(start, end)
				: new BasicArc(new BasicPoint(x + i, y + j, z), start, end, motion == 2 ? ArcDirection.Clockwise : ArcDirection.CounterClockwise);
			entity = new GCodeEntity(geometry, 0, number, feed, true) { motion = motion, Xvalue = nx, Yvalue = ny, Zvalue = nz };
			return true;
		}
		return false;
	}
}
