/*
 * A bindable measurement between a start pick and an end pick, with a third pick for where it is
 * placed. Each setter goes through Prism's SetProperty, which raises PropertyChanged only when the
 * value changes, so bound views update when a handler swaps a pick or the value. Value is worked
 * out only by the three-pick constructor, so setting Start or End later leaves it as it was.
 */
using GarviZo;
using FenreLor;
using Prism.Mvvm;
using System.Runtime.CompilerServices;

namespace MeldaRen
{
    public class Dimension : BindableBase
    {
        private Measurement _value;

        private Pick _start;

        private Pick _end;

        private Pick _location;

        public Pick Start
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _start; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _start, value); }
        }

        public Pick End
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _end; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _end, value); }
        }

        public Measurement Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _value, value); }
        }

        public Pick Location
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _location; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _location, value); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dimension(Pick location)
        {
            _location = location;
            // With one pick, Start and End are set to Pick.BadPick rather than left null, and
            // Value stays at its default because there is no distance to measure.
            _start = Pick.BadPick;
            _end = Pick.BadPick;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dimension(Pick location, Pick start, Pick end)
        {
            _location = location;
            _start = start;
            _end = end;
            // the measured value is the distance between the two picked points (millimetres)
            _value = new Measurement(start.WhereInWorld.DistanceFrom(end.WhereInWorld), UnitSelection.Millimeter);
        }
    }
}
