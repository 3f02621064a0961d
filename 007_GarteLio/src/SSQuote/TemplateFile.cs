using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Numerics;

using TelbeRo;
using ObveRex;
using CalvoTia;
using MeldaRen;
using PririRen;
using ZENTAREN;



using GarteLio;

namespace SSQuote
{
	/// <summary>
	/// Holds the counters and contours of one template file and takes contours as a contour target.
	/// </summary>
	public class TemplateFile :IContourTarget
	{
		public readonly string FileName;
		public readonly string Name;

		/// <summary>
		/// The counter list, with events raised when a counter is added or removed.
		/// </summary>
		public readonly StateTrackingList<Body> Counters;
		public event EventHandler<Body> CounterAdded;
		public event EventHandler<Body> CounterRemoved;
		/// <summary>
		/// Returns true when the counter was added.
		/// </summary>
		public bool AddCounter (Body child)
		{
			if (Contains (child))
				return false;
			Counters.Add (child);
			return true;
		}

		public bool Contains (Body counter)
		{
			return Counters.Contains (counter);
		}

		/// <summary>
		/// Returns true when the counter was there and is removed.
		/// </summary>
		public bool RemoveCounter (Body child)
		{
			if (!Contains (child))
				return false;
			Counters.Remove (child);
			return true;
		}

		readonly List<Body> knownCounters = new List<Body> ();
		readonly List<NestContour> contours = new List<NestContour> ();
		readonly List<GartelioNote> notes = new List<GartelioNote> ();

        /// <summary>
        /// Loads the template from the source file, with the history passed in.
        /// </summary>
        public TemplateFile (string sourceFile, History history)
        {
			FileName = sourceFile;
			Name = System.IO.Path.GetFileNameWithoutExtension (sourceFile);
			Counters = new StateTrackingList<Body> (history);
			Counters.ListChanged += OnCountersChanged;
			if (System.IO.File.Exists (sourceFile))
				Read ();
			Processed = true;
        }

		/// <summary>
		/// True while the template has no changes left to save: as read, and again once saved.
		/// </summary>
		public bool Processed { get; private set; }

		/// <summary>
		/// The file's geometry becomes one contour and its texts the template's notes.
		/// </summary>
		bool Read ()
		{
			List<IBasicGeometry> geometry = new List<IBasicGeometry> ();
			DXFFile file = new DXFFile (FileName);
			file.GeometryHandler += geometry.Add;
			file.DataHandler += data =>
			{
				if (data.Length == 1 && data[0] is Note note)
					AddNote (new GartelioNote (note));
			};
			if (!file.Read ())
				return false;
			if (geometry.Count > 0)
				AddContour (new NestContour (geometry));
			return true;
		}

		/// <summary>
		/// Writes the template's contours and notes back to its file.
		/// </summary>
		public bool Save ()
		{
			DXFFile file = new DXFFile (FileName);
			file.InitWrite ();
			foreach (NestContour contour in contours)
				file.WriteGeometry (contour.Geometries);
			foreach (GartelioNote note in notes)
				file.WriteNote (note);
			Processed = file.FinishWrite ();
			return Processed;
		}

		/// <summary>
		/// Every change of the list, undo and redo included, raises CounterRemoved for each counter
		/// that left it and CounterAdded for each that joined it.
		/// </summary>
		void OnCountersChanged ()
		{
			Processed = false;
			List<Body> now = new List<Body> (Counters.ToArray ());
			foreach (Body gone in knownCounters.FindAll (c => !now.Contains (c)))
				OnCounterRemoved (gone);
			foreach (Body added in now.FindAll (c => !knownCounters.Contains (c)))
				OnCounterAdded (added);
			knownCounters.Clear ();
			knownCounters.AddRange (now);
		}

		void OnCounterAdded (Body a)
		{
			CounterAdded?.Invoke (this, a);
		}

		void OnCounterRemoved (Body a)
		{
			CounterRemoved?.Invoke (this, a);
		}

		/// <summary>
		/// Swaps one counter for another in place.
		/// </summary>
		public bool ReplaceCounter (Body oldCounter, Body newCounter)
		{
			return Counters.ModifyItem (oldCounter, newCounter);
		}

		#region IContourTarget
        
        /// <summary>
        /// The optional flag asks for margin and overtravel to be updated with the contour; it is
        /// not read here, as a template keeps its contours as read.
        /// </summary>
        public void AddContour (NestContour contour, bool updateMarginAndOvertravel = false)
		{
			contours.Add (contour);
			Processed = false;
		}

        public void AddNote(GartelioNote note)
        {
			notes.Add (note);
			Processed = false;
        }

        /// <summary>
        /// A copy, so the caller's changes to the list leave the template's alone.
        /// </summary>
        public List<NestContour> GetAllContours ()
		{
            return new List<NestContour> (contours);
		}
		#endregion
	}
}
