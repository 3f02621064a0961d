/*
 * Records named byte streams and plays them back. Each stream has a "<name>.dat" file holding one
 * Base64 line per record. Write appends lines only in Record mode, while Read returns records in
 * order whatever the mode. PlaybackStreams unpacks a zip made by PackageRecordedStreams into a
 * side folder, rebuilds the stream list from its files and switches to Play.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace ZENTAREN {
	public class DataStreamDVR {
		public enum OperatingModes { Normal, Record, Play }
		public OperatingModes OperatingMode = OperatingModes.Normal;

		class DataFile {
			string m_dataFileName;
			public string FileName { get { return m_dataFileName; } private set { m_dataFileName = value; } }
			int m_read_index;
			public int ReadIndex { get { return m_read_index; } private set { m_read_index = value; } }
			string m_folder = "";
			public string Folder { get { return m_folder; } set { m_folder = value; } }

			public DataFile(string dataFileName) {
				FileName = dataFileName;
				ReadIndex = 0;
			}

			public void Reset() {
				ReadIndex = 0;
			}

			public List<string> Records {
				// Rereads the whole file on every access, so lines appended since the last read
				// are seen; a missing file counts as empty.
				get { return File.Exists(DataPath) ? File.ReadAllLines(DataPath).ToList() : new List<string>(); }
			}

			public string DataPath {
				get { return Path.Combine(Folder, FileName + ".dat"); }
			}

			public void Append(byte[] data) {
				File.AppendAllText(DataPath, Convert.ToBase64String(data) + Environment.NewLine);
			}

			public byte[] ReadNext() {
				var records = Records;
				// Example: three lines give records 0, 1 and 2 on successive calls, then null
				// while ReadIndex stays at 3.
				if (ReadIndex >= records.Count) return null;
				return Convert.FromBase64String(records[ReadIndex++]);
			}
		}
		List<DataFile> FilesInUse;

		public DataStreamDVR(List<string> targets) {
			// Either way each target becomes a DataFile with an empty Folder, so its path is
			// relative to the working directory.
			if (targets[0].StartsWith("__PLAY__")) {
				FilesInUse = new List<DataFile>();
				foreach (var file in targets) {
					string temp = file.Replace("__PLAY__", "");
					FilesInUse.Add(new DataFile(temp));
				}
				return;
			}

			FilesInUse = targets.Select(target => new DataFile(target)).ToList();
		}

		/// <summary>
		/// If we're recording, write the data to the stream's data file
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		public bool Write(string stream, byte[] data) {
			// Data is dropped outside Record mode, and an unknown stream name is ignored; true
			// comes back in every case.
			if (OperatingMode != OperatingModes.Record) return true;

			var lookup = FilesInUse.Where(test => test.FileName == stream);
			if (lookup.Count() > 0) {
				lookup.First().Append(data);
			}

			return true;
		}

		public string DataFilename(string stream) {
			var lookup = FilesInUse.Where(test => test.FileName == stream);
			if (lookup.Count() > 0) {
				return lookup.First().DataPath;
			}

			return null;
		}
		public byte[] Read(string stream) {
			var lookup = FilesInUse.Where(test => test.FileName == stream);
			if (lookup.Count() > 0) {
				return lookup.First().ReadNext();
			}

			return null;
		}

		public void PlaybackStreams(string zipPath) {
			var playbackDirectory = zipPath + "-play";
			// Cleared first so that files left from an earlier extraction do not become extra
			// streams.
			if (Directory.Exists(playbackDirectory)) {
				Directory.Delete(playbackDirectory, true);
			}

			Directory.CreateDirectory(playbackDirectory);
			ZipFile.ExtractToDirectory(zipPath, playbackDirectory);

			var targets = Directory.GetFiles(playbackDirectory).ToList();
			// Stream names are file names without their extension, so "a.dat" replays stream "a".
			targets = targets.ConvertAll(file => Path.GetFileNameWithoutExtension(file));
			
			//Tell or otherwise add a flag so that each is identified.
			targets[0] = "__PLAY__" + targets[0];
			// Replaces the constructor's list, so only streams found in the zip can be read, each
			// starting at index 0.
			FilesInUse = targets.Select(target => new DataFile(target.Replace("__PLAY__", "")) { Folder = playbackDirectory }).ToList();
			
			OperatingMode = OperatingModes.Play;
		}
		public void PackageRecordedStreams(string zipPath) {
			// ZipFile.Open in Create mode fails on an existing file, so any old archive is removed
			// first.
			if (File.Exists(zipPath)) {
				File.Delete(zipPath);
			}

			using (var archive = ZipFile.Open(zipPath, ZipArchiveMode.Create)) {
				Action<string> action = target => {
					// Uses the bare name plus ".dat" rather than DataPath; files that do not exist
					// are skipped.
					var fileToAdd = target + ".dat";
					var fileExists = File.Exists(fileToAdd);
					if (fileExists) {
						archive.CreateEntryFromFile(fileToAdd, Path.GetFileName(fileToAdd));
					}
				};

				action("matrix.log");
				action("streams.zip");

				FilesInUse.ForEach(x => action(x.FileName));
			}
		}

		void FileReset(string a) {
			File.WriteAllText(a, "");
			// First throws InvalidOperationException when no stream has that name.
			FilesInUse.First(x => x.FileName == a).Reset();
		}
	}
}
