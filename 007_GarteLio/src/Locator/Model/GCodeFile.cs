/*
 * Reads a G-code program through GCodeEntity.GetLine into a list of shapes, turning each BasicLine
 * into a Line3D and dropping any shape flagged Short. BackupGCode builds a backup program from
 * that list: a fixed setup header, a direction record whenever the drawing direction of a line
 * changes, and a closing trailer. It writes the backup under forMPG and zips it, with its .bak
 * companion if one exists, while holding the MPG file lock. Rewrite sends a transform through the
 * x, y and z registers, and through i and j when metric, to the target or to the forMPG Locator.nc
 * path. RenumberProgram rewrites the source file in place with N numbers. The seven registers are
 * shared by BackupGCode, Rewrite and Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GarteLio;
using PririRen;
using static ZENTAREN.GCodeRegister;
using PelleVio;
using ZENTAREN;
using GarviZo;
using GarteLio.GallevanDatabase;

namespace Locator.Model
{
    public class GCodeFile : IDisposable
    {
        #region Fields
        /// <summary>
        /// Read by RenumberProgram and written into the backup header; the constructor never sets
        /// it, so it has to come through SourceFilename first.
        /// </summary>
        string sourceFilename;
        /// <summary>
        /// Filled once by the constructor and exposed as-is through Geometry.
        /// </summary>
        List<IBasicGeometry> geometry;
        /// <summary>
        /// May be null for reading in the constructor, but BackupGCode and Rewrite call it
        /// directly, so those two need a helper.
        /// </summary>
        FileHelper fileHelper;
        bool disposed;

        /// <summary>
        /// BackupGCode assigns their Value and reads To and From, Rewrite uses x, y, z, i and j,
        /// and Dispose releases all seven.
        /// </summary>
        GCodeRegister
            xRegister,
            yRegister,
            zRegister,
            iRegister,
            jRegister,
            frRegister,
            skRegister;

        MachineControlSettings control;
        /// <summary>
        /// Becomes true only after every line has been read without an exception.
        /// </summary>
        bool valid;
        #endregion

        #region Constructor
        public GCodeFile(string source, MachineControlSettings control, FileHelper fileHelper = null)
        {
            valid = false;
            this.control = control;
            this.fileHelper = fileHelper;
            geometry = new List<IBasicGeometry>();
            // Without a helper the source is opened straight from disk; with one, the helper
            // resolves and opens it.
            using (var stream = fileHelper == null ? File.OpenRead(source) : fileHelper.OpenReadStream(source))
            using (var reader = new StreamReader(stream))
            {
                // The entity is passed by reference so GetLine can supply one for each line; the
                // loop ends when GetLine returns false.
                GCodeEntity entity = null;
                while (GCodeEntity.GetLine(reader, ref entity))
                {
                    var g = GetIGeometry(entity);
                    // Null results and shapes marked Short are skipped, so Geometry holds only the
                    // remaining ones.
                    if ((g != null) && !g.Short)
                        geometry.Add(g);
                }
            }
            valid = true;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The entity's geometry; a line becomes a Line3D, so the backup can follow its direction.
        /// </summary>
        private IBasicGeometry GetIGeometry (GCodeEntity entity)
        {   return entity?.geometry is BasicLine line ? new Line3D(line.Start, line.End) : entity?.geometry;
        }


        /// <summary>
        /// Works in two passes over the same array. The scan stops at the first M30, M2 or % line
        /// and sets r to one more than the number in the last $Rnn line. The second pass truncates
        /// the file and writes it again from the array. After r processed lines it inserts a fixed
        /// block of N records.
        /// </summary>
        private void RenumberProgram ()
        {
            char[] space = new char[] { ' ' };
            var lines = File.ReadAllLines(sourceFilename);
            int r = 0;
            int n = 0;
            for (int i = 0; i < lines.Length; i++)
            {
                var line = lines[i];
                var line0 = line.TrimStart(space);
                if (string.IsNullOrWhiteSpace(line0))
                    continue;
                // Lines that already carry an N number are passed over in the scan.
                if (line0[0] == 'N')
                    continue;
                line0 = line0.TrimEnd('*', '%');
                if (line0.EndsWith("M30") || line0.EndsWith("M2") || line0.StartsWith("%"))
                    break;
                if (line0.Equals("G10")
                            || line0.Equals("G11")
                            || line0.Equals("M98")
                            || line0.StartsWith("PROGRAM")
                            || line0.StartsWith("ENDPROGRAM")
                            || line0.StartsWith("'")
                            || line0.StartsWith("G10_")
                            || line0.StartsWith("G11_")
                            || line0.StartsWith("M98_")
                            || line0.StartsWith("PROGRAM_")
                            || line0.StartsWith("ENDPROGRAM_")
                            || line0.StartsWith("G060"))
                    continue;

                // Length above 3 guarantees two characters after "$R". "$R05=1" gives "05", so r
                // becomes 6; "$R5=1" gives "5=", which does not parse, so r stays unchanged.
                if (line0.StartsWith("$R", StringComparison.InvariantCultureIgnoreCase) && (line0.Length > 3))
                {
                    var rp = line0.Substring(2, 2);
                    if (int.TryParse(rp, out var _))
                        r = 1 + int.Parse(rp);
                }
            }
            // CreateText truncates the source, so everything written comes from the lines array
            // read above.
            using (var stream = File.CreateText(sourceFilename))
            {
                bool first = true;
                for (int i = 0; i < lines.Length; i++)
                {
                    var line = lines[i];
                    // The first non-blank line, normally the header, is copied unchanged and gets
                    // no number.
                    if (first && !string.IsNullOrWhiteSpace(line))
                    {
                        stream.WriteLine(line);
                        first = false;
                        continue;
                    }
                    var line0 = line.TrimStart(space);
                    if (line0.StartsWith(";"))
                        stream.WriteLine(line);
                    if (line0.StartsWith("PROGRAM"))
                        continue;
                    if (string.IsNullOrWhiteSpace(line0))
                    {
                        continue;
                    }
                    // Numbered lines are left out of the output and do not count down r.
                    if (line0[0] == 'N')
                        continue;
                    line0 = line0.TrimEnd('*');
                    // Output ends at the program end marker; the lines after it are not written
                    // back.
                    if (line0.EndsWith("M30") || line0.EndsWith("M2") || line0.StartsWith("%"))
                        break;
                    // $R lines and the listed control lines are dropped, but they still reach the
                    // r countdown below.
                    if (line0.StartsWith("$R", StringComparison.InvariantCultureIgnoreCase) && line0.Length > 3)
                    { }
                    else if (line0.Equals("G10")
                            || line0.Equals("G11")
                            || line0.Equals("G012")
                            || line0.Equals("G060")
                            || line0.Equals("M98")
                            || line0.StartsWith("PROGRAM")
                            || line0.StartsWith("ENDPROGRAM")
                            || line0.StartsWith("'")
                            || line0.StartsWith("G10_")
                            || line0.StartsWith("G011_")
                            || line0.StartsWith("G012_")
                            || line0.StartsWith("G060_")
                            || line0.StartsWith("G11_")
                            || line0.StartsWith("M98_")
                            || line0.StartsWith("PROGRAM_")
                            || line0.StartsWith("ENDPROGRAM_"))
                    { }
                    else
                        stream.WriteLine($"N{++n} {line0}");
                    // r counts down once for each line that got this far; when it passes 1 the
                    // block goes in. With r = 6 the block follows the sixth such line.
                    if (r > 0)
                        if (r-- == 1)
                        {
                            stream.WriteLine($"N{++n} R0.1,F100");
                            stream.WriteLine($"N{++n} N,80,98,99");
                            stream.WriteLine($"N{++n} N,81,98,99");
                            stream.WriteLine($"N{++n} R0.01,F100");
                            stream.WriteLine($"N{++n} N,83,98,99");
                            stream.WriteLine($"N{++n} R0.001,F100");
                            stream.WriteLine($"N{++n} N,84,98,99");
                            stream.WriteLine($"N{++n} R0.1,F100");
                            stream.WriteLine($"N{++n} N,85,98,99");
                            stream.WriteLine($"N{++n} N,86,98,99");
                            stream.WriteLine($"N{++n} N,87,98,99");
                            stream.WriteLine($"N{++n} N,88,98,99");
                            stream.WriteLine($"N{++n} N,89,98,99");
                        }

                }
            }
        }

        /// <summary>
        /// The transform as text, one matrix row a line.
        /// </summary>
        private MemoryStream CreateTransformStream (BasicMatrix transform)
        {
            // The writer is left undisposed because disposing it would close the stream being
            // returned; Flush pushes the text in, and rewinding lets the caller read from the
            // start.
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            foreach (var row in new[] { transform.row1, transform.row2, transform.row3 })
                writer.WriteLine($"{row.X} {row.Y} {row.Z} {row.W}");
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Marks the entity as output and builds the whole backup program as one string before
        /// writing anything.
        /// </summary>
        void BackupGCode (GCodeEntity entity)
        {   entity.WasOutput = true;
            var sb = new StringBuilder();
            sb.Append("%\r\n");
            // Header lines carry the program name from control.MPGProgram, with one PROGRAM line
            // for axis mode and another for the other mode, plus the source path and optional
            // description.
            sb.AppendFormat("'{0}' CREATED BY : LOCATOR {1} : \r\n", control.MPGProgram?.FileName?.Trim(), DateTime.Now);
            if (control.AxisMode)
                sb.AppendFormat("PROGRAM ({0},MM,log,-30000,1,30000,1) C0 D0 100.0 (1,{0})\r\n", control.MPGProgram?.FileName?.Trim());
            else
                sb.AppendFormat("PROGRAM ({0},MM,log,-30000,0,30000,0) C0 D0 100.0 (1,{0})\r\n", control.MPGProgram?.FileName?.Trim());
            sb.Append("RESERVE (0-300,800-900)\r\n");
            sb.AppendFormat("' SOURCEFILE : {0}\r\n", sourceFilename);
            if (!string.IsNullOrWhiteSpace(control.MPGProgram?.Description))
                sb.AppendFormat("' DESCRIPTION : {0}\r\n", control.MPGProgram?.Description);
            // Bounds over all kept shapes with four decimals, so 12.5 is written as 12.5000.
            sb.AppendFormat("' RANGE : #{0} MIN {1} MAX {2} MIN {3} MAX {4} MIN {5} MAX {6}\r\n",
                    Geometry.Count,
                    (from l in Geometry select l.Min.x).Min().ToString("0.0000"),
                    (from l in Geometry select l.Max.x).Max().ToString("0.0000"),
                    (from l in Geometry select l.Min.y).Min().ToString("0.0000"),
                    (from l in Geometry select l.Max.y).Max().ToString("0.0000"),
                    (from l in Geometry select l.Min.z).Min().ToString("0.0000"),
                    (from l in Geometry select l.Max.z).Max().ToString("0.0000"));

            sb.Append("N1 'INITIAL SETUP\r\n");
            // Axis mode writes G00, otherwise G08.
            sb.AppendFormat("N2 G0{0} F2500\r\n", control.AxisMode ? "0" : "8");
            sb.Append("N3 R200,F2500\r\n");
            sb.Append("N4 R200,F2500\r\n");
            sb.Append("N5 R203,F2500\r\n");
            sb.Append("N6 $R00=0.\r\n");
            sb.Append("N7 $R01=0.\r\n");
            sb.Append("N8 $R02=0.\r\n");
            sb.AppendFormat("N9 R109=210,R110=210,R111=2000,R112={0}\r\n", control.PolishingSpeed.ToString("G"));
            sb.Append("N10 N,56,2,98,99\r\n");
            sb.Append("N11 N,57,98,99\r\n");
            sb.Append("N12 R750=99,R751=1\r\n");
            sb.Append("N13 R752=99,R753=1\r\n");
            sb.Append("N14 R760=99,R761=1\r\n");
            sb.Append("N15 R762=99,R763=1\r\n");
            sb.Append("N16 R770=99,R771=98\r\n");
            sb.Append("N17 R772=99,R773=1\r\n");
            sb.Append("N18 R119=98,O=800\r\n");
            sb.Append("N19 G15\r\n");
            sb.Append("N20 $R97=98,R103=0,R102=210,R83=2.1\r\n");
            sb.Append("N21 R109=0,R110=0\r\n");
            sb.Append("N22 R785=1,R786=1,R787=1\r\n");
            sb.Append("N23 R803=4\r\n");
            sb.Append("N24 C3\r\n");
            // The assignments inside the arguments set the x, y and z register values to the
            // entity's coordinates while formatting the ".N28" line.
            sb.AppendFormat(".{0} G01 H{0} X{1} Y{2} Z{3}\r\n", 
                        "N28", xRegister.Value = entity.Xvalue, yRegister.Value = entity.Yvalue, zRegister.Value = entity.Zvalue);
            // i and j are reset to 0 as they are written; the third pair writes the tool number
            // into the register numbered by ToolType.
            sb.AppendFormat("N29 R{0:000}={1} R{2:000}={3} R{4:000}={5}\r\n", iRegister.To, iRegister.Value = 0, jRegister.To, jRegister.Value = 0, control.ToolType, control.ToolNumber);
            sb.AppendFormat("N30 R{0:000}={1} F2500 R{2:000}={3} R{4:000}={5} R{6:000}={7} R{8:000}={9}\r\n",
                    frRegister.To, frRegister.Value = 13000, String.IsNullOrEmpty(control.Polishtool) ? 0 : skRegister.To, skRegister.Value = 90, control.RecordDistance,
                    R200.Value = (control.ToolType == 0) ? 0 : 2, control.RecordForce, R200.Value = (control.ToolType == 0) ? 1 : 2);
            sb.Append("C4\r\n");
            var vector = GCodeRegister.VZero;
            // Split on '\n' of text ending in "\r\n" yields one empty trailing element, so 30
            // header lines give 31 elements and start = 32. Record i is then numbered i + start.
            int start = 1 + sb.ToString().Split('\n').Length;
            for (int i = 0; i < geometry.Count; i++)
            {   var update = false;
                // Only lines longer than 1e-5 can start a new direction record, and arcs and other
                // shapes never do. A new record is written only when any component of the
                // direction differs from the last recorded one by 1e-5 or more.
                if ((geometry[i] is Line3D l) && (l.Length > 0.00001))
                {   var d = l.DrawingDirection;
                    // A line along x after the initial zero vector differs by 1 in x, so it is
                    // recorded; a later line with the same direction within 1e-5 is not.
                    if (!((Math.Abs(vector.x - d.x) < 0.00001) && ((Math.Abs(vector.y - d.y) < 0.00001)) && ((Math.Abs(vector.z - d.z) < 0.00001))))
                    {
                        vector = d;
                        update = true;
                    }
                }
                if (update)
                {   var polish = ((geometry[i] is Line3D l9) && (l9.Length > 0.00001) && (control.ToolType != ToolTypes.Abrasive));
                    if (control.AxisMode)
                        sb.AppendFormat($".{{0}} N,{{1}},{{2}},{{3}},{{4}},{{5}},{{6}},{{7}},{{8}},{{9}},98,99,98,{{0:000}},{{10}},{{11}}\r\n",
                            i + start, 5, control.ToolNumber, xRegister.To, polish ? "98" : xRegister.From.ToString(), yRegister.To, polish ? "98" : yRegister.From.ToString(),
                            zRegister.To, polish ? "98" : zRegister.From.ToString(), vector.x.ToString(ZeroFormat), vector.y.ToString(ZeroFormat), vector.z.ToString(ZeroFormat));
                    else
                        sb.AppendFormat("N{0} N,{1},{2},{3},{4},{5},{6},{7}\r\n",
                            i + start, 5, control.ToolNumber, xRegister.From, yRegister.From, 
                            zRegister.From, vector.x.ToString(ZeroFormat), vector.y.ToString(ZeroFormat));
                    update = false;
                }
            }

            // The trailer continues after the highest record number, start + Count - 1. With start
            // 32 and 10 shapes it uses 43 to 46, and only the M30 line carries an N prefix.
            sb.Append($"{start + 1 + geometry.Count} N,56,0,98,99\r\n");
            sb.Append($"{start + 2 + geometry.Count} N,57,99,98\r\n");
            sb.Append($"{start + 3 + geometry.Count} C0\r\n");
            sb.Append($"N{start + 4 + geometry.Count} M30\r\n");
            sb.Append("%\r\n");

            // Strips 'ø', turns "deg" into '°', and splits into lines, dropping empty ones so the
            // CR/LF pairs leave no gaps.
            var gcode = sb.ToString().Replace("ø", "").Replace("deg", "°").Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries) ;
            // gcode is an array, so this LINQ Contains matches a whole line equal to "R112=89".
            // The loop then replaces the text in the last line that holds it.
            if (gcode.Contains("R112=89"))
            {
                for (int i = gcode.Length - 1; i > -1; --i)
                {
                    if (gcode[i].Contains("R112=89"))
                    {
                        gcode[i] = gcode[i].Replace("R112=89", $"R112={control.PolishingSpeed}");
                        break;
                    }
                }
            }            

            // The target name goes through FileHelper.Opther before MapPath resolves it under
            // forMPG.
            string target = fileHelper.MapPath($"forMPG/{FileHelper.Opther("Locator_bak.nc", true)}");

            var stream = fileHelper.OpenWriteStream(target);
            // One byte, the first that GetBytes gives for "ñ", is written before the text;
            // GetBytes adds no byte-order mark.
            stream.Write(new UTF8Encoding(true).GetBytes("ñ"), 0, 1);
            var writer = new StreamWriter(stream);
            writer.Write(string.Join("\r\n", gcode));
            // Disposing the writer flushes the program text into the stream.
            writer.Dispose();
            stream.Dispose();

            // The zip name includes the current time to the second, so each backup gets its own
            // archive under forMPG/backups.
            ZipArchive archive = new ZipArchive(fileHelper.OpenWriteStream($"forMPG/backups/{FileHelper.Opther($"Locator_{DateTime.Now:yyyyMMddHHmmss}.zip", true)}"));

            // The lock is held while the files are added; the .bak copy is included only if it
            // exists on disk.
            using (fileHelper.FileLock(Enum.FileLock.MPG))
            {
                
                archive.Add(fileHelper, target, "Locator_bak.nc");
                if (File.Exists($"{target}.bak"))
                    archive.Add(fileHelper, $"{target}.bak", "Locator_bak.nc.bak");
            };
            archive.Close();
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Each register writes its part through the same writer in the order x, y, z, then i and
        /// j. Only x, y and z receive the transform.
        /// </summary>
        public void Rewrite(BasicMatrix transform, bool metric, string target = null)
        {
            // The forMPG Locator.nc path is used only when no target is given.
            var for_mpg = fileHelper.MapPath(FileHelper.ForMPG("Locator.nc"));
            using (var writer = new StreamWriter(fileHelper.OpenWriteStream(target ?? for_mpg)))
            {
                xRegister.Rewrite(fileHelper, writer, xRegister.From, GCodeRegister.XFormula, new List<BasicMatrix>() { transform });
                yRegister.Rewrite(fileHelper, writer, yRegister.From, YFormula, new List<BasicMatrix>() { transform });
                zRegister.Rewrite(fileHelper, writer, zRegister.From, ZFormula, new List<BasicMatrix>() { transform });
                if (metric)
                {
                    iRegister.Rewrite(fileHelper, writer, iRegister.From, IFormula);
                    jRegister.Rewrite(fileHelper, writer, jRegister.From, JFormula);
                }
            }
            using (var stream = CreateTransformStream(transform))
            { stream?.Dispose(); }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Returns the live list, so changes made by callers affect the range line and the records
        /// in BackupGCode.
        /// </summary>
        public List<IBasicGeometry> Geometry => geometry;
        #endregion

        #region IDisposable Implementation
        /// <summary>
        /// Must be set before RenumberProgram or BackupGCode, because both read sourceFilename.
        /// </summary>
        public string SourceFilename { get => sourceFilename; set => sourceFilename = value; }

        protected virtual void Dispose (bool disposing)
        {
            // Runs once. It does nothing while xRegister is null, and then disposed stays false.
            if (!disposed && (xRegister != null))
            {   xRegister.Dispose();
                yRegister.Dispose();
                zRegister.Dispose();
                iRegister.Dispose();
                jRegister.Dispose();
                frRegister.Dispose();
                skRegister.Dispose();
                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
