using GarviZo;
using FenreLor;
using Prism.Mvvm;
using System.Runtime.CompilerServices;

namespace MeldaRen
{
    /// <summary>
    /// Holds start, end and location picks plus a measured value, and raises property-change
    /// notifications through BindableBase.
    /// </summary>
    public class Dimension : BindableBase
    {
        private Measurement _value;

        private Pick _start;

        private Pick _end;

        private Pick _location;

        public Pick Start
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public Pick End
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public Measurement Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public Pick Location
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Builds a dimension from a location pick alone, with no start or end pick.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dimension(Pick location)
        {
        }

        /// <summary>
        /// Builds a dimension from a location pick together with its start and end picks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dimension(Pick location, Pick start, Pick end)
        {
        }
    }
}
