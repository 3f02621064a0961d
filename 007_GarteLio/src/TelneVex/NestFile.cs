using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;

using Imaging;
using GarviZo;
using GarviZo.Unit;
using TelbeRo;
using ValtaVel;
using CalvoTia;
using PelleVio;

using Xceed.FileSystem;
using Xceed.Zip;

using Path = System.IO.Path;

using GarteLio;

namespace TelneVex
{
	/// <summary>
	/// The public fields and settable properties form the serialized state. Members marked
	/// NonSerialized or XmlIgnore stay out of it.
	/// </summary>
	[Serializable]
	public class NestFile : IDisposable
	{
		public List<NestSlab> slabs;
		public GroupManager groups;
		public List<GartelioNote> notes;
		/// <summary>
		/// Keys are strings and values are untyped, so whatever reads this must know or check each
		/// value's type.
		/// </summary>
		public SerializableDictionary<string, object> properties;

		/// <summary>
		/// Always reports metric. The setter discards the value, so XML deserialization can set
		/// this without changing the result.
		/// </summary>
		public bool IsMetric { get => true; set { } }
		/// <summary>
		/// Millimeter is a distinct unit type, so callers must convert before assigning.
		/// </summary>
		public Millimeter ContourMargin { get; set; }
		public string DXFPath { get; set; }
		public Filter ImageEnhancement { get; set; }
		public SawParameters SawParameters { get; set; }

		MultiPercentDone percentDone;
		[NonSerialized] static XmlSerializer slabSerializer;
		static XmlSerializer noteSerializer;
		[NonSerialized] static XmlSerializer propertySerializer;

		[NonSerialized] Bitmap screenCapture;
		/// <summary>
		/// XmlIgnore keeps the bitmap out of XML output, and NonSerialized on the backing field
		/// keeps it out of binary serialization. A restored file therefore has no capture until one
		/// is assigned.
		/// </summary>
		[XmlIgnore] public Bitmap ScreenCapture
		{
			get { return screenCapture; }
			set { screenCapture = value; }
		}

		protected bool disposed;

		/// <summary>
		/// The zip entries of a .nest file.
		/// </summary>
		const string SlabsEntry = "Slabs.xml";
		const string NotesEntry = "Notes.xml";
		const string GroupsEntry = "Groups.xml";
		const string PropertiesEntry = "Properties.xml";
		const string NestDataEntry = "NestData.xml";
		/// <summary>
		/// The count of the layout's own notes, then for each note after them (a hint mark on a
		/// contour) its owner as {slab}/{contour index}, a line each.
		/// </summary>
		const string HintmarksEntry = "Hintmarks.txt";
		/// <summary>
		/// Each contour of a slab is kept under Remnants/{slab}/{n}: its outline points, group,
		/// tag (its kind: the slab's own outline or a remnant drawn on it), cut attributes, holes
		/// and sub-contours.
		/// </summary>
		const string RemnantsFolder = "Remnants/";
		const string OutlineEntry = ".outline.xml";
		const string GroupEntry = ".group";
		const string TagEntry = ".tag";
		/// <summary>
		/// The contour's cut attributes (material, kerf and row ID) as XML.
		/// </summary>
		const string PropertyGroupEntry = ".properties.xml";
		/// <summary>
		/// The outline points of the contour's holes, and of the parts made of its holes.
		/// </summary>
		const string HolesEntry = ".holes.xml";
		const string SubsEntry = ".subs.xml";
		[NonSerialized] static XmlSerializer attributesSerializer;
		[NonSerialized] static XmlSerializer outlineSerializer;
		[NonSerialized] static XmlSerializer outlinesSerializer;

		public NestFile()
		{
			slabs = new List<NestSlab>();
			groups = new GroupManager();
			notes = new List<GartelioNote>();
			properties = new SerializableDictionary<string, object>();
		}

		/// <summary>
		/// Saving and restoring go in four steps (slabs, notes, groups and properties, remnant
		/// outlines), each a quarter of the progress.
		/// </summary>
		void SetStatusMessage(IProgress<uint> a)
		{
			percentDone = new MultiPercentDone();
			for (uint i = 0; i < 4; i++)
				percentDone.AddRange(new MultiPercentDone.PercentTranslationRange(i * 25, (i + 1) * 25));
			a?.Report(percentDone.GetActualPercentageDone());
		}

		/// <summary>
		/// Writes the layout as a zip (the slabs only when saveSlabs) to a temporary file, then
		/// stores it through the file helper, which reaches local and network paths alike.
		/// </summary>
		public bool Save(FileHelper fileHelper, string filename, IProgress<uint> status, bool saveSlabs)
		{
			string temporary = Path.GetTempFileName();
			try
			{
				File.Delete(temporary);
				ZipArchive zip = new ZipArchive(new DiskFile(temporary));
				SetStatusMessage(status);
				if (saveSlabs && !WriteSlabs(zip))
					return false;
				percentDone.IncrementStep(status);
				if (!WriteNotes(zip))
					return false;
				percentDone.IncrementStep(status);
				if (!WriteGroups(zip) || !WriteProperties(zip))
					return false;
				percentDone.IncrementStep(status);
				if (!WriteRemnantOutlines(zip, status))
					return false;
				status?.Report(percentDone.GetActualPercentageDone(100));
				return fileHelper.SaveFile(File.ReadAllBytes(temporary), filename);
			}
			finally
			{
				File.Delete(temporary);
			}
		}

		static bool WriteEntry(ZipArchive zip, string name, XmlSerializer serializer, object value)
		{
			using (Stream stream = zip.GetFile(name).OpenWrite(true))
				serializer.Serialize(stream, value);
			return true;
		}

		static object ReadEntry(ZipArchive zip, string name, XmlSerializer serializer)
		{
			AbstractFile file = zip.GetFile(name);
			if (!file.Exists)
				return null;
			using (Stream stream = file.OpenRead())
				return serializer.Deserialize(stream);
		}

		/// <summary>
		/// The slabs without their contours, which are kept as remnant outlines of their own.
		/// </summary>
		static XmlSerializer SlabSerializer()
		{
			if (slabSerializer == null)
			{
				XmlAttributeOverrides overrides = new XmlAttributeOverrides();
				overrides.Add(typeof(NestSlab), nameof(NestSlab.ContourList), new XmlAttributes { XmlIgnore = true });
				slabSerializer = new XmlSerializer(typeof(List<NestSlab>), overrides);
			}
			return slabSerializer;
		}

		bool WriteSlabs(ZipArchive zip)
		{
			SlabSerializer();
			return WriteEntry(zip, SlabsEntry, slabSerializer, slabs);
		}

		/// <summary>
		/// The notes a save writes, and the owners of the hint marks among them; a restore keeps
		/// the owners and the count of the layout's own notes until the contours are back.
		/// </summary>
		List<GartelioNote> savedNotes;
		List<string> hintmarkOwners;
		int restoredNoteCount;

		/// <summary>
		/// The layout's notes, then the notes on the slabs' contours (hint marks) with their owners.
		/// </summary>
		bool WriteNotes(ZipArchive zip)
		{
			noteSerializer = noteSerializer ?? new XmlSerializer(typeof(List<GartelioNote>));
			savedNotes = new List<GartelioNote>();
			hintmarkOwners = new List<string>();
			foreach (GartelioNote note in notes)
				CheckJoinNote(note);
			int noteCount = savedNotes.Count;
			foreach (NestSlab slab in slabs)
			{
				for (int i = 0; i < slab.ContourList.Count; i++)
				{
					foreach (GartelioNote note in slab.ContourList[i].GetNotes())
					{
						int before = savedNotes.Count;
						CheckJoinNote(note);
						if (savedNotes.Count > before)
							hintmarkOwners.Add(slab.Guid + "/" + i);
					}
				}
			}
			WriteText(zip, HintmarksEntry, noteCount + "\n" + string.Join("\n", hintmarkOwners));
			return WriteEntry(zip, NotesEntry, noteSerializer, savedNotes);
		}

		bool WriteGroups(ZipArchive zip)
		{
			return WriteEntry(zip, GroupsEntry, new XmlSerializer(typeof(GroupManager)), groups);
		}

		/// <summary>
		/// The property dictionary, and beside it the file's own settings (DXF path, saw, image
		/// enhancement) in the form a layout keeps them in the database.
		/// </summary>
		bool WriteProperties(ZipArchive zip)
		{
			propertySerializer = propertySerializer ?? new XmlSerializer(typeof(SerializableDictionary<string, object>), new[] { typeof(Filter), typeof(SawParameters) });
			if (!WriteEntry(zip, PropertiesEntry, propertySerializer, properties))
				return false;
			byte[] nestData = new DBNestData { DXFPath = DXFPath, Saw = SawParameters, ImageEnhancement = ImageEnhancement }.Serialize();
			using (Stream stream = zip.GetFile(NestDataEntry).OpenWrite(true))
				stream.Write(nestData, 0, nestData.Length);
			return true;
		}

		bool WriteRemnantOutlines(ZipArchive zip, IProgress<uint> status)
		{
			CheckRemnantOutlinesInitialization();
			foreach (NestSlab slab in slabs)
			{
				for (int i = 0; i < slab.ContourList.Count; i++)
				{
					NestContour contour = slab.ContourList[i];
					string prefix = RemnantsFolder + slab.Guid + "/" + i;
					WriteEntry(zip, prefix + OutlineEntry, outlineSerializer, contour.points);
					WriteText(zip, prefix + GroupEntry, contour.Group);
					WriteText(zip, prefix + TagEntry, contour.type);
					WriteEntry(zip, prefix + PropertyGroupEntry, attributesSerializer, contour.attributes);
					if (contour.holes != null)
						WriteEntry(zip, prefix + HolesEntry, outlinesSerializer, contour.holes.ConvertAll(hole => hole.points));
					WriteEntry(zip, prefix + SubsEntry, outlinesSerializer, contour.subs.ConvertAll(sub => sub.points));
				}
			}
			return true;
		}

		static void WriteText(ZipArchive zip, string name, string text)
		{
			if (text == null)
				return;
			byte[] data = System.Text.Encoding.UTF8.GetBytes(text);
			using (Stream stream = zip.GetFile(name).OpenWrite(true))
				stream.Write(data, 0, data.Length);
		}

		static string ReadText(MemoryStream zipStream)
		{
			return System.Text.Encoding.UTF8.GetString(zipStream.ToArray());
		}

		void CheckJoinOutline(NestContour outlineInfo)
		{
		}

		/// <summary>
		/// A note joins the saved ones unless it is still being edited (no real note yet).
		/// </summary>
		void CheckJoinNote(GartelioNote note)
		{
			if (note != null && !note.Editing)
				savedNotes.Add(note);
		}

		void KeepRemnantOutlineInformation(NestSlab slab, NestContour contour)
		{
			// A restored contour belongs to the slab it was kept under.
			contour.Owner = slab;
			slab.ContourList.Add(contour);
		}

		/// <summary>
		/// Gives the owner the contours kept for it in the source, in their saved order, with their
		/// groups and tags; answers its own outline (null when none was kept).
		/// </summary>
		public NestContour RestoreRemnantOutlines(NestSlab owner, AbstractFolder source)
		{
			CheckRemnantOutlinesInitialization();
			string prefix = RemnantsFolder + owner.Guid + "/";
			List<string> names = source.GetFiles().Select(file => file.FullName).ToList();
			for (int i = 0; names.Contains(prefix + i + OutlineEntry); i++)
			{
				NestContour c = new NestContour();
				using (Stream stream = source.GetFile(prefix + i + OutlineEntry).OpenRead())
					c.points.AddRange((List<FenreLor.ContourPoint>)outlineSerializer.Deserialize(stream));
				// the view shows and the tools edit the outline's sides, vertex to vertex (a repeated vertex makes none)
				List<BasicPoint> vertices = c.points.Where((p, k) => p.DistanceFrom(c.points[(k + 1) % c.points.Count]) > 1e-9).Cast<BasicPoint>().ToList();
				if (vertices.Count > 1)
					c.Geometries = vertices.Select((p, k) => (PririRen.IBasicGeometry)new PririRen.BasicLine(p, vertices[(k + 1) % vertices.Count])).ToList();
				if (names.Contains(prefix + i + GroupEntry))
					RestoreGroup(ReadEntryBytes(source, prefix + i + GroupEntry), ref c);
				if (names.Contains(prefix + i + TagEntry))
					RestoreTag(ReadEntryBytes(source, prefix + i + TagEntry), ref c);
				if (names.Contains(prefix + i + PropertyGroupEntry))
					RestorePropertyGroup(ReadEntryBytes(source, prefix + i + PropertyGroupEntry), ref c);
				if (names.Contains(prefix + i + HolesEntry))
					c.holes = RestoreOutlines(source, prefix + i + HolesEntry);
				if (names.Contains(prefix + i + SubsEntry))
					c.subs = RestoreOutlines(source, prefix + i + SubsEntry);
				KeepRemnantOutlineInformation(owner, c);
			}
			foreach (NestContour c in owner.ContourList)
				CheckJoinOutlineRestoration(c);
			return owner.ContourList.FirstOrDefault(contour => contour.IsOuterContour);
		}

		static List<FenreLor.Contour> RestoreOutlines(AbstractFolder source, string name)
		{
			using (Stream stream = source.GetFile(name).OpenRead())
				return ((List<List<FenreLor.ContourPoint>>)outlinesSerializer.Deserialize(stream)).ConvertAll(points => new FenreLor.Contour { points = points });
		}

		static MemoryStream ReadEntryBytes(AbstractFolder source, string name)
		{
			MemoryStream copy = new MemoryStream();
			using (Stream stream = source.GetFile(name).OpenRead())
				stream.CopyTo(copy);
			return copy;
		}

		void CheckJoinOutlineRestoration(NestContour outlineInfo)
		{
			// A remnant drawn on a slab joins the slab's own outline again.
			if (outlineInfo.IsOuterContour || outlineInfo.Owner == null)
				return;
			NestContour outline = outlineInfo.Owner.ContourList.FirstOrDefault(contour => contour.IsOuterContour);
			outlineInfo.parent = outline;
			outlineInfo.slab = outline;
		}

		void CheckRemnantOutlinesInitialization()
		{
			outlineSerializer = outlineSerializer ?? new XmlSerializer(typeof(List<FenreLor.ContourPoint>));
			attributesSerializer = attributesSerializer ?? new XmlSerializer(typeof(FenreLor.ContourAttributes));
			outlinesSerializer = outlinesSerializer ?? new XmlSerializer(typeof(List<List<FenreLor.ContourPoint>>));
		}

		void RestoreSlabs(ZipArchive zip)
		{
			slabs = ReadEntry(zip, SlabsEntry, SlabSerializer()) as List<NestSlab> ?? new List<NestSlab>();
		}

		static void RestoreGroup(MemoryStream zipStream, ref NestContour c)
		{
			c.Group = ReadText(zipStream);
		}

		/// <summary>
		/// The contour's cut attributes as they were saved.
		/// </summary>
		static void RestorePropertyGroup(MemoryStream zipStream, ref NestContour c)
		{
			zipStream.Position = 0;
			if (attributesSerializer.Deserialize(zipStream) is FenreLor.ContourAttributes attributes)
				c.attributes = attributes;
		}

		static void RestoreTag(MemoryStream zipStream, ref NestContour c)
		{
			c.type = ReadText(zipStream);
		}

		void RestoreNotes(ZipArchive zip)
		{
			noteSerializer = noteSerializer ?? new XmlSerializer(typeof(List<GartelioNote>));
			notes = ReadEntry(zip, NotesEntry, noteSerializer) as List<GartelioNote> ?? new List<GartelioNote>();
			// Without hint marks (a file from before them) every note is the layout's own.
			restoredNoteCount = notes.Count;
			hintmarkOwners = null;
			AbstractFile file = zip.GetFile(HintmarksEntry);
			if (!file.Exists)
				return;
			string[] lines;
			using (Stream stream = file.OpenRead())
			using (StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8))
				lines = reader.ReadToEnd().Split('\n');
			if (int.TryParse(lines[0], out int noteCount) && noteCount <= notes.Count)
			{
				restoredNoteCount = noteCount;
				hintmarkOwners = lines.Skip(1).Where(line => line.Length > 0).ToList();
			}
		}

		void RestoreGroups(ZipArchive zip)
		{
			AbstractFile file = zip.GetFile(GroupsEntry);
			if (!file.Exists)
				return;
			using (Stream stream = file.OpenRead())
				groups.Load(stream);
		}

		void RestoreProperties(ZipArchive zip)
		{
			propertySerializer = propertySerializer ?? new XmlSerializer(typeof(SerializableDictionary<string, object>), new[] { typeof(Filter), typeof(SawParameters) });
			properties = ReadEntry(zip, PropertiesEntry, propertySerializer) as SerializableDictionary<string, object> ?? new SerializableDictionary<string, object>();
		}

		/// <summary>
		/// The file's own settings, where the file has them.
		/// </summary>
		void RestoreExtraEntries(ZipArchive zip)
		{
			AbstractFile file = zip.GetFile(NestDataEntry);
			if (!file.Exists)
				return;
			DBNestData nestData = new DBNestData();
			using (MemoryStream stream = new MemoryStream())
			{
				using (Stream source = file.OpenRead())
					source.CopyTo(stream);
				nestData.Deserialize(stream.ToArray());
			}
			DXFPath = nestData.DXFPath;
			SawParameters = nestData.Saw;
			ImageEnhancement = nestData.ImageEnhancement;
		}

		void RestoreRemnantOutlines(ZipArchive zip, D3DView device, bool usePartialResolution, bool disableHighResolutionFiltering, IProgress<uint> status)
		{
			if (!ContainsRemnantOutline(zip))
				return;
			foreach (NestSlab slab in slabs)
				RestoreRemnantOutlines(slab, zip);
		}

		/// <summary>
		/// The notes after the layout's own were saved from the contours they stand on; each goes
		/// back to its contour and leaves the layout's list.
		/// </summary>
		void TransferHintmarksToOwners(int noteCount)
		{
			if (hintmarkOwners == null)
				return;
			int count = Math.Min(hintmarkOwners.Count, notes.Count - noteCount);
			for (int i = 0; i < count; i++)
			{
				string[] owner = hintmarkOwners[i].Split('/');
				NestSlab slab = slabs.Find(candidate => candidate.Guid.ToString() == owner[0]);
				if (slab != null && int.TryParse(owner[1], out int index) && index < slab.ContourList.Count)
					slab.ContourList[index].AddNote(notes[noteCount + i]);
			}
			notes.RemoveRange(noteCount, count);
			hintmarkOwners = null;
		}

		/// <summary>
		/// Reads a layout saved by Save. The zip is read through a temporary copy of the source.
		/// </summary>
		public bool Restore(Stream source, D3DView device, GenericLargeTexture.ProgressUpdatedHandler updateProgressBar, bool usePartialResolution, bool disableHighResolutionFiltering, IProgress<uint> status)
		{
			string temporary = Path.GetTempFileName();
			try
			{
				using (FileStream copy = File.Create(temporary))
					source.CopyTo(copy);
				ZipArchive zip = new ZipArchive(new DiskFile(temporary));
				SetStatusMessage(status);
				RestoreSlabs(zip);
				percentDone.IncrementStep(status);
				RestoreNotes(zip);
				percentDone.IncrementStep(status);
				RestoreGroups(zip);
				RestoreProperties(zip);
				RestoreExtraEntries(zip);
				percentDone.IncrementStep(status);
				RestoreRemnantOutlines(zip, device, usePartialResolution, disableHighResolutionFiltering, status);
				TransferHintmarksToOwners(restoredNoteCount);
				status?.Report(percentDone.GetActualPercentageDone(100));
				return true;
			}
			finally
			{
				File.Delete(temporary);
			}
		}

		bool ContainsRemnantOutline(AbstractFolder folder)
		{
			return folder.GetFiles().Any(file => file.FullName.StartsWith(RemnantsFolder) && file.FullName.EndsWith(OutlineEntry));
		}

		bool IsSlabContourFile(AbstractFolder folder)
		{
			return true;
		}

		public bool Disposed => disposed;

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
				return;
			if (disposing)
			{
				foreach (NestSlab slab in slabs)
				{
					slab.ContourList.ForEach(DisposeContour);
					slab.Dispose();
				}
				foreach (GartelioNote note in notes)
					DisposeNote(note);
				screenCapture?.Dispose();
				screenCapture = null;
			}
			disposed = true;
		}

		/// <summary>
		/// A contour's notes go with the layout.
		/// </summary>
		void DisposeContour(NestContour contour)
		{
			foreach (GartelioNote note in contour.GetNotes())
				DisposeNote(note);
		}

		void DisposeNote(GartelioNote note)
		{
			note?.Dispose();
		}
	}
}
