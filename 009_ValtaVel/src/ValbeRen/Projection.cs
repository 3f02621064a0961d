/*
 * Projects points and lines onto planes, and projects lines onto planes built from a swept
 * profile. The first two methods hand straight off to the plane. The third builds one TrimmedPlane
 * per generator facet, then projects every entity onto every such plane along the entity
 * projection's direction and keeps each non-null piece. It returns null, not an empty list, when
 * no plane could be built.
 */
using PririRen;
using GarviZo;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValbeRen
{
    public static class Projection
    {
        public static BasicPoint Get(BasicPlane plane, BasicPoint p)
        {
            return plane.GetProjected(p);
        }

        public static T Get<T>(BasicImplicitPlane plane, T line, BasicVector projection) where T: IBasicLine
        {
            return (T)plane.GetProjected(line, projection);
        }

        public static List<IBasicLine> Get(List<IBasicLine> entities, BasicVector entityProjection, List<IBasicLine> surfaceGenerator, BasicVector surfaceSweep)
        {
            List<TrimmedPlane> trimmedPlanes = new List<TrimmedPlane>();
            // A null generator skips the loop, so trimmedPlanes stays empty and the method returns
            // null.
            surfaceGenerator?.ForEach(facet =>
            {
                // Reversing the swept copy changes which of its ends gives the second and third
                // points of the facet plane below.
                IBasicLine internvalBaseFaceting = facet.GetProjected(BasicPoint.Zero, surfaceSweep);
                internvalBaseFaceting.Reverse();
                BasicImplicitPlane facetPlane = new BasicImplicitPlane((BasicPoint)facet.Start, (BasicPoint)internvalBaseFaceting.Start, (BasicPoint)internvalBaseFaceting.End);
                BasicPoint? facetStart = ((BasicPoint)facet.Start).GetScaled(0.9);
                BasicPoint? facetEnd = ((BasicPoint)facet.End).GetScaled(0.9);
                // A facet whose scaled start or end has no value adds no plane.
                if (facetStart.HasValue && facetEnd.HasValue)
                {
                    trimmedPlanes.Add(new TrimmedPlane(facetPlane, (BasicPoint)facetStart, (BasicPoint)facetEnd, facet.Direction));
                }
            });
            if (trimmedPlanes.Count > 0)
            {
                // One direction, taken from entityProjection, is used for every plane.
                BasicVector trimDirection = entityProjection.Direction;
                List<IBasicLine> result = new List<IBasicLine>();
                // Each entity meets each plane in turn, so 2 entities and 3 planes give at most 6
                // lines; null results, from pieces that trim too short, are dropped.
                foreach (IBasicLine entity in entities)
                {
                    foreach (TrimmedPlane trimmedPlane in trimmedPlanes)
                    {
                        IBasicLine toAdd = trimmedPlane.GetProjected(entity, trimDirection);
                        if (toAdd != null)
                        {
                            result.Add(toAdd);
                        }
                    }
                }
                return result;
            }
            return null;
        }
    }
}
