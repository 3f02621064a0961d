using PririRen;
using GarviZo;
using GarviZo.Unit;
using FenreLor;
using GarteLio;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Prism.Mvvm;
using Prism.Commands;

namespace Locator.Model
{
    public class PickHandling : BindableBase
    {
        ContourCollection _pickSource;
        PickModes _pickMode;
        string[] _changedPropertyNames;
        bool _enableHoverPick = true;
        Millimeter _pickTolerance;
        ICommand _pickCommand;

        public PickHandling()
        {
            // The command is built once here. CanPick returns true for any argument.
            PickCommand = new DelegateCommand<object>(DoPick, CanPick);
        }

        void UpdateHover(bool force = false)
        {
        }

        /// <summary>
        /// Flag to control the overall availability of hover picking. Do not hover pick
        /// when moving the arm or other intensive tasks. Also don't hover pick in autoscan mode.
        /// </summary>
        public bool EnableHoverPick
        {
            get
            {
                return _enableHoverPick;
            }
            set
            {
                // Assigning this raises no PropertyChanged.
                _enableHoverPick = value;
            }
        }

        /// <summary>
        /// Pins and Origins are null until assigned. No list is created here.
        /// </summary>
        public List<BasicLocation> Pins { get; set; }

        public List<BasicLocation> Origins { get; set; }

        /// <summary>
        /// Pick modes
        /// </summary>
        [Flags]
        public enum PickModes
        {
            /// <summary>
            /// No pick mode
            /// </summary>
            None = 0,
            /// <summary>
            /// most prominent pick save.
            /// </summary>
            Entity = 1,
            /// <summary>
            /// Picks the entity endpoint.
            /// </summary>
            Endpoint = 2,
            /// <summary>
            /// Pick between two corners.
            /// </summary>
            Midpoint = 4,
            /// <summary>
            /// Picks the center of a circle.
            /// </summary>
            Center = 8,
            /// <summary>
            /// Snaps to a 90 degree angle.
            /// </summary>
            Perpendicular = 16,
            /// <summary>
            /// Pick curve of the contour
            /// </summary>
            Contour = 32,
            /// <summary>
            /// Pich the contour's handles
            /// </summary>
            Handles = 64
        }

        /// <summary>
        /// PickModes is a Flags enum, so this can hold several modes at once. For example, Endpoint
        /// | Center = 2 + 8 = 10. None (0) means no mode is set. Test single modes with HasFlag or
        /// a mask, not equality.
        /// </summary>
        public PickModes PickMode
        {
            get { return _pickMode; }
            set { _pickMode = value; }
        }

        /// <summary>
        /// Gets the point of a pick, optionally filtered.
        /// </summary>
        /// <param name="point"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        BasicPoint GetPointAndFilter(Pick point, bool filter = false)
        {
            return new BasicPoint();
        }

        /// <summary>
        /// Lofi version of current pick during mouse hover.
        /// </summary>
        public BasicPoint HoverPointInWorld { get; private set; }

        /// <summary>
        /// The unit is carried by the Millimeter type.
        /// </summary>
        public Millimeter PickTolerance
        {
            get { return _pickTolerance; }
            set { _pickTolerance = value; }
        }

        /// <summary>
        /// Most recent pick
        /// </summary>
        public Pick LastPick { get; set; }
        public Pick HoverPick { get; set; }

        /// <summary>
        /// Command for starting the pick process
        /// </summary>
        public ICommand PickCommand
        {
            get { return _pickCommand; }
            private set { _pickCommand = value; }
        }

        bool CanPick(object unused)
        {
            return true;
        }

        void DoPick(object unused)
        {
        }

        public BasicInfiniteLine PickLine { get; set; }

        /// <summary>
        /// Location along the pick line, cached for display
        /// </summary>
        public Measurement CursorPositionX { get; }

        /// <summary>
        /// Cursor position relative to the picked point
        /// </summary>
        public Measurement CursorPositionY { get; }

        /// <summary>
        /// Which source is most recently activated, if it matters
        /// </summary>
        public ContourCollection PickSource
        {
            get { return _pickSource; }
            set { _pickSource = value; }
        }

        Pick FindClosestPointAlongLine()
        {
            return new Pick();
        }

        /// <summary>
        /// Names of the pick-line display properties, grouped as one array for the string[]
        /// overload below.
        /// </summary>
        static readonly string[] propertyNames = new[]
        {
            nameof(PickLine),
            nameof(CursorPositionX),
            nameof(CursorPositionY),
        };

        /// <summary>
        /// Takes a batch of property names. It is separate from the single-name
        /// RaisePropertyChanged of BindableBase.
        /// </summary>
        protected void RaisePropertyChanged(string[] propertyNames)
        {
            foreach (string propertyName in propertyNames)
                RaisePropertyChanged(propertyName);
        }
    }
}
