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
