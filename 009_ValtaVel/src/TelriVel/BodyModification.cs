/*
 * Adds editing operations to Body as extension methods: changing an edge's length toward its
 * neighbor, grafting, moving, transforming chains and filleting. Overloads pass their work on to
 * one another, such as the point-checked graft to the plain graft and the point fillet to the arc
 * fillet.
 */
using System.Collections.Generic;
using GarviZo;
using PririRen;
using ObveRex;
using ValtaVel;



namespace TelriVel
{
    public static class BodyModification
    {

#region IBodyModification

        /// <summary>
        /// Move edgeGeometry's neighbor in direction of edgeGeometry by distance
        /// </summary>
        /// <param name="body">The body in which this operation occurs</param>
        /// <param name="edgeGeometry">the edge in question</param>
        /// <param name="fromPoint">the (non-equal) end of our edge to work from</param>
        /// <param name="asDouble">the distance to be maintained</param>
        /// <returns>True if successful, else false</returns>
        public static bool ModifyBodyFromEntityLength(this Body body, ref IBasicGeometry edgeGeometry, BasicPoint fromPoint, double asDouble)
        {
            // Needs a body and a decorated edge. Without either, or when no neighbor is found at
            // fromPoint, the result is false.
            if ((body != null) && (edgeGeometry.IsDecorated()))
            {
                IBasicGeometry endNeighbor = body.FindEndNeighbor(edgeGeometry, fromPoint, true);

                if (endNeighbor != null)
                {
                    // fromPoint picks the end of the edge as a parameter: 0 when it is the start
                    // point and 1 otherwise, so passing the end point gives location 1.
                    return body.ModifyEntityLength(edgeGeometry, (fromPoint == edgeGeometry.StartPoint ? 0 : 1), asDouble);
                }
            }

            return false;
        }


        private static IBasicGeometry FindEndNeighbor(this Body body, IBasicGeometry edgeGeometry, BasicPoint queryPoint, bool buildEdgeGeometryFromIEntityByLength)
        {
			return null;
        }


		private static IBasicGeometry FindNeighborAtLocation(Body body, IBasicGeometry edgeGeometry, GarviZo.Unit.TParameter location, bool buildNeighborFromStartIndex)
		{
			IBasicGeometry result = null;

			return result;
		}


		/// <summary>
		/// location is the 0 or 1 chosen by ModifyBodyFromEntityLength, and newLength is the
		/// distance passed through unchanged.
		/// </summary>
		public static bool ModifyEntityLength(this Body body, IBasicGeometry edgeGeometry, GarviZo.Unit.TParameter location, double newLength)
		{
			return false;
		}


		private static void AdjustNeighborEdges(GarviZo.Unit.TParameter location, double length, bool fromStart, List<IBasicGeometry> edges, int startIndex, int endIndex)
		{
		}


		public static bool GraftGeometry(this Body body, IBasicGeometry graft)
		{
            Logger.Log(LogLevel.FATAL, "GraftGeometry unimplemented");

            return true;
		}


		// point based add.  callee is agnostic
		public static bool GraftGeometry(this Body body, IBasicGeometry graft, BasicPoint graftLocation)
		{
			// Returns false without grafting when graft does not contain graftLocation; otherwise
			// it returns the plain overload's result.
			if (graft.HasPoint(graftLocation))
				return body.GraftGeometry(graft);

			return false;
		}

		public static bool MoveEntity(this Body body, ref IBasicGeometry toMove, BasicVector direction, bool localCoordinateDrag = false)
		{
            Logger.Log(LogLevel.FATAL, "MoveEntity unimplemented");

            return false;
		}

        public static bool MoveEntity(this Body body, ref IBasicGeometry toMove, double perpDistance)
        {
            Logger.Log(LogLevel.FATAL, "MoveEntity unimplemented");

            return true;
        }



        #endregion


        public static bool TransformChain(this Body body, ref IBasicGeometry start, ref IBasicGeometry end, BasicMatrix xform)
        {
            Logger.Log(LogLevel.FATAL, "Unimplemented - TransformChain()");

            return false;
        }


        public static bool Fillet(this Body body, BasicPoint p, double radius)
        {
            // The cast selects the IBasicArc overload, so this returns whatever that overload
            // returns for a null arc.
            return body.Fillet((IBasicArc)null, radius);
        }

        public static bool Fillet(this Body body, IBasicArc refillet, double radius)
        {
            Logger.Log(LogLevel.FATAL, "Unimplemented - Fillet()");

            return false;
        }


        private static Dictionary<string, object> GetEdgeProperties(IBasicGeometry edge)
        {
            return null;
        }
    }
}
