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
            // The command is built once here. CanPick asks only for something to pick from.
            PickCommand = new DelegateCommand<object>(DoPick, CanPick);
        }

        /// <summary>
        /// Picks again along the pick line, unless hover picking is off and the pick is not forced.
        /// </summary>
        void UpdateHover(bool force = false)
        {
            if (!EnableHoverPick && !force)
                return;
            HoverPick = FindClosestPointAlongLine();
            HoverPointInWorld = GetPointAndFilter(HoverPick, true);
            RaisePropertyChanged(nameof(HoverPick));
            RaisePropertyChanged(nameof(HoverPointInWorld));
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
            // A pick of nothing has no point.
            if (!point.Valid)
                return null;
            var picked = point.worldPosition;
            if (!filter || picked == null)
                return picked;

            // Filtered, the point snaps to the nearest pin or origin within the pick tolerance.
            var marks = new List<BasicLocation>();
            if (Pins != null) marks.AddRange(Pins);
            if (Origins != null) marks.AddRange(Origins);
            BasicPoint snapped = picked;
            double nearest = _pickTolerance == null ? double.MaxValue : (double)_pickTolerance;
            foreach (var mark in marks)
            {
                double distance = mark.Origin.DistanceTo(picked);
                if (distance <= nearest)
                {
                    nearest = distance;
                    snapped = mark.Origin;
                }
            }
            return snapped;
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
            return PickSource != null;
        }

        /// <summary>
        /// The pick along the pick line, at its filtered point, becomes the last pick.
        /// </summary>
        void DoPick(object unused)
        {
            UpdateHover(true);
            var pick = HoverPick;
            if (pick.Valid)
                pick.worldPosition = HoverPointInWorld;
            LastPick = pick;
            RaisePropertyChanged(nameof(LastPick));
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

        /// <summary>
        /// The element of the pick source nearest where the pick line meets the table, within the
        /// pick tolerance, at its point nearest it; a bad pick when there is none.
        /// </summary>
        Pick FindClosestPointAlongLine()
        {
            if (PickLine == null || PickSource?.Contours == null)
                return Pick.BadPick;
            // Where the line meets the table (z = 0); a line along the table picks from its first point.
            BasicPoint onTable = PickLine.Direction.z == 0 ? PickLine.FirstPoint : PickLine.PointAt(-PickLine.FirstPoint.Z / PickLine.Direction.z);
            var pickVector = new BasicPickVector(onTable, onTable + PickLine.Direction);
            double limit = _pickTolerance == null ? double.MaxValue : (double)_pickTolerance;
            Pick best = Pick.BadPick;
            foreach (Contour contour in PickSource.Contours)
            {
                var entity = contour.PickEntity(pickVector, false, out double distance);
                if (entity == null || distance > limit)
                    continue;
                limit = distance;
                BasicPoint at = onTable;
                var t = entity.GetParameter(ref at, true);
                best = new Pick(entity, t, null, pickVector, 0) { worldPosition = entity.ParametricPoint(t) };
            }
            return best;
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
