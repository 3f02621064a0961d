using System;
using System.Collections.Generic;

namespace Locator.Model
{
    /// <summary>
    /// Represents the LocatorModel class.
    /// </summary>
    public sealed partial class LocatorModel : DomainObject, IDisposable
    {
        #region Nested Types

        public partial struct Sample : IComparable
        {
            #region Lifecycle & IO
            public void CalculateGeometryBounds(List<PririRen.IBasicGeometry> geometry)
            {
            }

            public void CalculateAveragePositionError()
            {

            }

            public void BuildTransform()
            {

            }

            #endregion
            #region IO & Persistence

            public int CompareTo(object obj) { return 0; }
            #endregion IO & Persistence

            /// <summary>
            /// The static constructor runs once, before any member of Sample is first used, so
            /// BadSample is always set before code reads it.
            /// </summary>
            static Sample()
            {
                // A bestFitDist of -1 marks this shared sample as invalid, since a real best-fit
                // distance cannot be negative.
                BadSample = new LocatorModel.Sample { bestFitDist = -1d };
            }
        }
        #endregion
    }
}
