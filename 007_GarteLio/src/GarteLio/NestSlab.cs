using System;
using System.Xml.Serialization;
using BitMiracle.LibTiff.Classic;

using Microsoft.Win32;

using PririRen;

using GarviZo;

using CommunityToolkit.Mvvm.Messaging;

using TelbeRo;
using FenreLor;
using ObveRex;
using ValtaVel;
using CalvoTia;
using PelleVio;

namespace GarteLio
{
    public partial class NestSlab : IAbstractStateChangeOriginator, IDisposable
    {
        /// <summary>
        /// The slab's identity in the layout and in the database, whether it is drawn behind the
        /// others, and the contours laid on it. A change of one of them made through Update is
        /// undoable.
        /// </summary>
        public Guid Guid { get; set; }

        public int Identifier { get; set; }

        public bool BackgroundSlab { get; set; }

        public System.Collections.Generic.List<NestContour> ContourList { get; set; } = new System.Collections.Generic.List<NestContour>();

        /// <summary>
        /// Calibration point on the slab, pairing a coordinate with a grid point and the grid's
        /// exposure status for that point.
        /// </summary>
        public struct CalibrationPoint
        {
            public CalibrationPoint(BasicPoint coordinate, GridPoint gridPoint, Grid.ExposureStatus status)
            { }
        }
    }
}
