using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Numerics;

using TelbeRo;
using ObveRex;
using CalvoTia;
using MeldaRen;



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
			return true;
		}

		public bool Contains (Body counter)
		{

			return true;
		}

		public bool RemoveCounter (Body child)
		{
			return true;
		}

        /// <summary>
        /// Loads the template from the source file, with the history passed in.
        /// </summary>
        public TemplateFile (string sourceFile, History history)
        {
        }

		void OnCountersChanged ()
		{
		}

		void OnCounterAdded (Body a)
		{
		}

		void OnCounterRemoved (Body a)
		{
		}

		/// <summary>
		/// Swaps one counter for another in place.
		/// </summary>
		public bool ReplaceCounter (Body oldCounter, Body newCounter)
		{
            return true;
		}

		#region IContourTarget
        
        /// <summary>
        /// The optional flag asks for margin and overtravel to be updated with the contour.
        /// </summary>
        public void AddContour (NestContour contour, bool updateMarginAndOvertravel = false)
		{
		}

        public void AddNote(GartelioNote note)
        {
        }

        public List<NestContour> GetAllContours ()
		{
            return null;
		}
		#endregion
	}
}
