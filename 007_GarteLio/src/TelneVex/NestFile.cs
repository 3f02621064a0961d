using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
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

		public NestFile()
		{
		}

		void SetStatusMessage(IProgress<uint> a)
		{
		}

		public bool Save(FileHelper fileHelper, string filename, IProgress<uint> status, bool saveSlabs)
		{
			return true;
		}

		bool WriteSlabs(ZipArchive zip)
		{
			return true;
		}

		bool WriteNotes(ZipArchive zip)
		{
			return true;
		}

		bool WriteGroups(ZipArchive zip)
		{
			return true;
		}

		bool WriteProperties(ZipArchive zip)
		{
			return true;
		}

		bool WriteRemnantOutlines(ZipArchive zip, IProgress<uint> status)
		{
			return true;
		}

		void CheckJoinOutline(NestContour outlineInfo)
		{
		}

		void CheckJoinNote(GartelioNote note)
		{
		}

		void KeepRemnantOutlineInformation(NestSlab slab, NestContour contour)
		{
		}

		public NestContour RestoreRemnantOutlines(NestSlab owner, AbstractFolder source)
		{
			return null;
		}

		void CheckJoinOutlineRestoration(NestContour outlineInfo)
		{
		}

		void CheckRemnantOutlinesInitialization()
		{
		}

		void RestoreSlabs(ZipArchive zip)
		{
		}

		static void RestoreGroup(MemoryStream zipStream, ref NestContour c)
		{
		}

		static void RestorePropertyGroup(MemoryStream zipStream, ref NestContour c)
		{
		}

		static void RestoreTag(MemoryStream zipStream, ref NestContour c)
		{
		}

		void RestoreNotes(ZipArchive zip)
		{
		}

		void RestoreGroups(ZipArchive zip)
		{
		}

		void RestoreProperties(ZipArchive zip)
		{
		}

		void RestoreExtraEntries(ZipArchive zip)
		{
		}

		void RestoreRemnantOutlines(ZipArchive zip, D3DView device, bool usePartialResolution, bool disableHighResolutionFiltering, IProgress<uint> status)
		{
		}

		void TransferHintmarksToOwners(int noteCount)
		{
		}

		public bool Restore(Stream source, D3DView device, GenericLargeTexture.ProgressUpdatedHandler updateProgressBar, bool usePartialResolution, bool disableHighResolutionFiltering, IProgress<uint> status)
		{
			return true;
		}

		bool ContainsRemnantOutline(AbstractFolder folder)
		{
			return true;
		}

		bool IsSlabContourFile(AbstractFolder folder)
		{
			return true;
		}

		public bool Disposed => true;

		public void Dispose()
		{
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		void DisposeContour(NestContour contour)
		{
		}

		void DisposeNote(GartelioNote note)
		{
		}
	}
}
