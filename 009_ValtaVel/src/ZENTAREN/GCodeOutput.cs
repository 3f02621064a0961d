using PririRen;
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
			// The inch flag only picks defaultOutput, which ToString reaches solely when output is
			// Raw and then returns before converting, so set values print in millimetres unless
			// Output is set to Inch.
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
				// Assigning a value equal to the stored one does not change Output, so a never-set
				// register given 0 stays Raw because the field already holds 0.
				if (this.value != value) Output = OutputTypes.Metric;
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

			// Header and footer are loaded before decimals is set, so the canned text cannot rely
			// on that default.
			RestoreCannedText("_Header", "");
			RestoreCannedText("_Footer", "");
			decimals = 4;
		}

		public void RestoreCannedText(string sourceName, string defaultIfMissing = "") {

		}

		public void ExecuteCannedText(string sourceName) {

		}

		public void SetAttribute<T>(string name, T value) {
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
			return true;
		}

		string RetrieveForced(GCodeRegister[] r) {
			return "";
		}

		void WriteRegisters() {
		}

		/// <summary>
		/// Write out a line
		/// </summary>
		/// <param name="l">The line to write</param>
		/// <returns>True for success, false for failure</returns>
		public bool Write(IBasicLine l) {
			return true;
		}

		/// <summary>
		/// Write out an arc
		/// </summary>
		/// <param name="a">The arc to write</param>
		/// <returns>True for success, false for failure</returns>
		public bool Write(IBasicArc a) {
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
