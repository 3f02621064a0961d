using PririRen;
using GarviZo;
using System.Collections.Generic;

namespace ZENTAREN {
	public class GCodeRegister {
		public const string DefaultFormat = "0.####";

		public enum OutputTypes { Raw, Metric, Inch }

		public GCodeRegister(string word, bool modal, bool inch = false, string format = DefaultFormat) {
			output = OutputTypes.Raw;
			force = false;
			this.word = word;
			modalOutput = modal;
			// The inch flag picks defaultOutput, the units a value prints in once it is set, until
			// Output is set otherwise.
			defaultOutput = (inch ? OutputTypes.Inch : OutputTypes.Metric);
			this.format = format;
		}

		public GCodeRegister(string word, bool modal) : this(word, modal, false, DefaultFormat) { }

		OutputTypes output;
		bool force;
		string format;
		double value;
		bool modalOutput;
		OutputTypes defaultOutput;
		string word;

		public string ToString(bool forceOutput) {
			string result = "";
			if (Word != "") result += Word;

			// Raw means no value has been set since construction, so only the word is written,
			// e.g. "G" with no number.
			if (output == OutputTypes.Raw) return result; //Values not set, just return word if it exists

			//Either use the specified OutputType units or else use the units specified by the class default
			switch (output != OutputTypes.Raw ? output : defaultOutput) {
				case OutputTypes.Metric:
					// A modal register prints its value only when forced, so a repeated coordinate
					// is left out of the output line.
					if (force || forceOutput || !modalOutput) result += Value.ToString(format);
					break;
				case OutputTypes.Inch:
					// Stored values are millimetres, and dividing by 25.4 gives inches, e.g. 50.8
					// becomes "2".
					if (force || forceOutput || !modalOutput) result += (Value / (2.54 * 10)).ToString(format);
					break;
			}

			return result;
		}

		public override string ToString() {
			return ToString(false);
		}

		public OutputTypes Output {
			get { return output; }
			set { output = value; }
		}

		public double Value {
			get { return value; }
			set {
				// Assigning a value equal to the stored one does not change Output, except that a
				// never-set (Raw) register given 0 takes the default units like any other set value.
				if (this.value != value || output == OutputTypes.Raw) Output = defaultOutput;
				this.value = value;
			}
		}

		public string Word {
			get { return word; }
		}

		public void ForceOutput() {
			// Force is never cleared here, so once set the register always prints its value.
			force = true;
		}

		/// <summary>
		/// The machine's parameter register the value is read from (e.g. 100 for R100).
		/// </summary>
		public int From { get; set; }

		/// <summary>
		/// The machine's parameter register the rewritten value goes to.
		/// </summary>
		public int To { get; set; }

		/// <summary>
		/// Number format of direction components: four decimals, zeros kept.
		/// </summary>
		public const string ZeroFormat = "0.0000";

		/// <summary>
		/// The zero direction.
		/// </summary>
		public static BasicVector VZero => BasicVector.Zero;

		/// <summary>
		/// The tool-pressure parameter register (R200).
		/// </summary>
		public static readonly GCodeRegister R200 = new GCodeRegister("", false) { From = 200, To = 200 };

		/// <summary>
		/// A coordinate's value after a transform: the point (x, y, z) moved by the matrix, one axis of it.
		/// </summary>
		public delegate double Formula(BasicPoint point, BasicMatrix transform);

		public static readonly Formula XFormula = (point, transform) => transform.Transform(point).x;
		public static readonly Formula YFormula = (point, transform) => transform.Transform(point).y;
		public static readonly Formula ZFormula = (point, transform) => transform.Transform(point).z;

		/// <summary>
		/// Arc centres are relative: they move with the matrix's turn only, not its offset.
		/// </summary>
		public static readonly Formula IFormula = (point, transform) => transform.Transform(point).x - transform.Transform(BasicPoint.Origin).x;
		public static readonly Formula JFormula = (point, transform) => transform.Transform(point).y - transform.Transform(BasicPoint.Origin).y;

		/// <summary>
		/// Writes the assignment of register To: the value of register from (this register's value on the axis the
		/// formula reads) passed through the formula with each transform in turn.
		/// </summary>
		public void Rewrite(PelleVio.FileHelper fileHelper, System.IO.TextWriter writer, int from, Formula formula, List<BasicMatrix> transforms = null) {
			double value = Value;
			foreach (BasicMatrix transform in transforms ?? new List<BasicMatrix> { BasicMatrix.Identity })
				value = formula(AxisPoint(value, formula), transform);
			writer.WriteLine("R{0:000}={1} ; R{2:000}", To, value.ToString(format), from);
		}

		static BasicPoint AxisPoint(double value, Formula formula) {
			if (formula == YFormula || formula == JFormula) return new BasicPoint(0, value, 0);
			if (formula == ZFormula) return new BasicPoint(0, 0, value);
			return new BasicPoint(value, 0, 0);
		}

		/// <summary>
		/// A register holds nothing to release.
		/// </summary>
		public void Dispose() {
		}
	}

	/// <summary>
	/// The kinds of tool a polishing machine holds.
	/// </summary>
	public enum ToolTypes {
		Polish,
		Abrasive
	}

	public partial class GenericGCodeFile{
		bool absoluteIJ = false, useRadiusArcs = false;
		int decimals, graphicsPrecision, precision;
		string cannedTextFolder, header, footer;
		List<string> header_lines, footer_lines;
		GCodeRegister[] singleWrites, forcedMoveSingleWrites,forcedCommandSingleWrites;
		Dictionary<string, string> cannedText;
		bool outputInch, resetModalOutput;
		Dictionary<string, string> pubVars;
		float m_spindleSpeed;

		void testForFalseValAndNull(ref string a) {
			if (a == null) a = "";
		}

		public void ResetModalOutput() {
			// The flag is raised only for the length of WriteRegisters and is cleared afterwards,
			// so later writes go back to modal output.
			resetModalOutput = true;
			WriteRegisters();
			resetModalOutput = false;
		}

		public void ClearOutput() {
			Output.Clear();
		}

		public string GetOutput() {
			return Output.ToString();
		}

		public int OutputLength { get { return Output.Length; } }

		/// <summary>
		/// Initialize the GCode controller
		/// </summary>
		/// <param name="cannedTextDirectory">Directory containing the custom GCode Header and Footer text files.</param>
		public GenericGCodeFile(string target, string cannedTextDirectory) {
			cannedTextFolder = cannedTextDirectory;
			cannedText = new Dictionary<string, string>();
			pubVars = new Dictionary<string, string>();
			G = new GCodeRegister("G", true, false, "0");
			X = new GCodeRegister("X", true);
			Y = new GCodeRegister("Y", true);
			Z = new GCodeRegister("Z", true);
			N = new GCodeRegister("N", false, false, "0");
			F = new GCodeRegister("F", true, false, "0");
			I = new GCodeRegister("I", false);
			J = new GCodeRegister("J", false);
			R = new GCodeRegister("R", false);
			Dwell = new GCodeRegister("P", false);

			// Header and footer are loaded before decimals is set, so the canned text cannot rely
			// on that default.
			RestoreCannedText("_Header", "");
			RestoreCannedText("_Footer", "");
			decimals = 4;
		}

		/// <summary>
		/// Reads the canned text of that name (a .txt file in the canned text folder), or takes the
		/// default when there is none.
		/// </summary>
		public void RestoreCannedText(string sourceName, string defaultIfMissing = "") {
			string path = System.IO.Path.Combine(cannedTextFolder ?? "", sourceName + ".txt");
			cannedText[sourceName] = System.IO.File.Exists(path) ? System.IO.File.ReadAllText(path) : defaultIfMissing;
		}

		/// <summary>
		/// Writes the canned text out, each {name} replaced by the public variable of that name.
		/// </summary>
		public void ExecuteCannedText(string sourceName) {
			string text;
			if (!cannedText.TryGetValue(sourceName, out text) || string.IsNullOrEmpty(text))
				return;
			foreach (KeyValuePair<string, string> variable in pubVars)
				text = text.Replace("{" + variable.Key + "}", variable.Value);
			Output.Append(text);
			if (!text.EndsWith("\n"))
				Output.AppendLine();
		}

		public void SetAttribute<T>(string name, T value) {
			pubVars[name] = System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		}

		public bool AbsoluteIJ {
			get { return absoluteIJ; }
			set { absoluteIJ = value; }
		}

		public bool RadiusArcs {
			get { return useRadiusArcs; }
			set { useRadiusArcs = value; }
		}

		public bool OutputInch {
			get { return outputInch; }
			set { outputInch = value; }
		}

		public Dictionary<string, string> PublicVariables {
			get { return pubVars; }
			set { pubVars = value; }
		}

		public float SpindleSpeed {
			get { return m_spindleSpeed; }
			set { m_spindleSpeed = value; }
		}

		/// <summary>
		/// Write out the toolpath with default G-Code commands
		/// </summary>
		/// <returns>True for success, false for failure</returns>
		public bool Write(IBasicGeometry item) {
			if (item is IBasicLine line)
				return Write(line);
			if (item is IBasicArc arc)
				return Write(arc);
			return false;
		}

		/// <summary>
		/// The registers that hold a value, each with its value, on one line.
		/// </summary>
		string RetrieveForced(GCodeRegister[] r) {
			List<string> words = new List<string>();
			foreach (GCodeRegister register in r)
			{
				if (register.Output != GCodeRegister.OutputTypes.Raw)
					words.Add(register.ToString(true));
			}
			return string.Join(" ", words);
		}

		/// <summary>
		/// Writes the modal state (motion, position, feed) out again in full.
		/// </summary>
		void WriteRegisters() {
			string line = RetrieveForced(new[] { G, X, Y, Z, F });
			if (line.Length > 0)
				Output.AppendLine(line);
		}

		/// <summary>
		/// One motion line: the motion code, then the end point and the other registers given.
		/// </summary>
		void WriteMove(int code, BasicPoint end, params GCodeRegister[] more) {
			GCodeRegister.OutputTypes units = outputInch ? GCodeRegister.OutputTypes.Inch : GCodeRegister.OutputTypes.Metric;
			G.Value = code;
			X.Value = end.x;
			Y.Value = end.y;
			Z.Value = end.z;
			List<GCodeRegister> registers = new List<GCodeRegister> { X, Y, Z };
			registers.AddRange(more);
			foreach (GCodeRegister register in registers)
				register.Output = units;
			G.Output = GCodeRegister.OutputTypes.Metric;
			registers.Insert(0, G);
			Output.AppendLine(RetrieveForced(registers.ToArray()));
		}

		/// <summary>
		/// Write out a line
		/// </summary>
		/// <param name="l">The line to write</param>
		/// <returns>True for success, false for failure</returns>
		public bool Write(IBasicLine l) {
			WriteMove(1, l.EndPoint);
			return true;
		}

		/// <summary>
		/// Write out an arc
		/// </summary>
		/// <param name="a">The arc to write</param>
		/// <returns>True for success, false for failure</returns>
		public bool Write(IBasicArc a) {
			// G2 turns clockwise seen from above (normal down), G3 counterclockwise; the centre is
			// given relative to the start unless AbsoluteIJ, or the radius when RadiusArcs.
			int code = a.Normal.z < 0 ? 2 : 3;
			if (useRadiusArcs) {
				R.Value = a.Radius;
				WriteMove(code, a.EndPoint, R);
			}
			else {
				I.Value = absoluteIJ ? a.Center.x : a.Center.x - a.StartPoint.x;
				J.Value = absoluteIJ ? a.Center.y : a.Center.y - a.StartPoint.y;
				WriteMove(code, a.EndPoint, I, J);
			}
			return true;
		}

		public GCodeRegister G { get; private set; }
		public GCodeRegister X { get; private set; }
		public GCodeRegister Y { get; private set; }
		public GCodeRegister Z { get; private set; }
		public GCodeRegister N { get; private set; }
		public GCodeRegister F { get; private set; }
		public GCodeRegister I { get; private set; }
		public GCodeRegister J { get; private set; }
		public GCodeRegister R { get; private set; }
		public GCodeRegister Dwell { get; private set; }
	}
}
