using System;
using FENDETO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using PririRen;
using GarviZo;
using GarviZo.Unit;
using FenreLor;
using CalvoTia;
using GarteLio;
using System.Threading;
using System.Runtime.CompilerServices;

namespace TelneVex
{
    /// <summary>
    /// ContourTree encapsulates the data structure and methods to define a tree of nested contours on a slab.
    /// </summary>
    public partial class ContourTree : IAbstractStateChangeOriginator
    {
        private ContourNode root;

        // Check_geometry members
        private ReaderWriterLockSlim containerLocker;
        private bool collideWithCheckGeometry;
        private string checkGeometryAction;
        private string checkGeometryAffectorName;
        private string noCollisionAction;
        private string requireCheckGeometryAction;
        private string requireCutoutCheckGeometryAction;

        //sorting options
        private int sortKerfOutsidersPriorities;
        private int sortSpecialOutsidersPrioritiesBelow;
        private int sortCenterOutsidersPriorities;
        private int sortCutoutsPriorities;
        private int sortInCutoutsPriorities;
        private int sortSpecialOutsidersPriorities;
        private bool useSecondKerfOutsidersLevel;

        private string anotherExclusionReason;

        protected CompositeStateChange currentStateChanges;

        /// <summary>
        /// Constructor for a ContourTree object
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContourTree()
        {
            // The root holds the slab's outline, which the walks read like any other node's contour.
            this.root = new ContourNode { nestContour = new SlabNestContour() };
            this.containerLocker = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            this.collideWithCheckGeometry = false;
            this.checkGeometryAction = "ReportPartCheckGeometryAction".Localized();
            this.checkGeometryAffectorName = "ReportCheckGeometryAffectorName_1".Localized();
            this.requireCheckGeometryAction = "ReportRequiresActionCheckGeometryAction".Localized();
            this.requireCutoutCheckGeometryAction = "ReportCutoutRequiresCheckGeometryAction".Localized();
            // An empty action string means no report action is given for the no-collision case.
            this.noCollisionAction = "";

            this.sortKerfOutsidersPriorities = 0;
            // These numbers are relative sort priorities between outline classes. Only their order
            // and values as set here are shown.
            this.sortSpecialOutsidersPrioritiesBelow = 250;
            this.sortCenterOutsidersPriorities = 900;
            this.sortCutoutsPriorities = 800;
            this.sortInCutoutsPriorities = 700;
            this.sortSpecialOutsidersPriorities = 1000;

            this.useSecondKerfOutsidersLevel = false;

            this.anotherExclusionReason = "ReportNotTested".Localized();
        }

        /// <summary>
        /// Resets the ContourTree to its default state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            this.LockTreeModification("Clearing contour tree.");
            this.Reset();
            this.UnlockTreeModification();
        }

        /// <summary>
        /// Resets tree members when clearing/defaulting the tree.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Reset()
        {
            this.root = new ContourNode { nestContour = new SlabNestContour() };
            // A new lock object replaces the one Clear took, so UnlockTreeModification then runs
            // against the fresh lock, not the one that was acquired.
            this.containerLocker = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            this.collideWithCheckGeometry = false;
            this.checkGeometryAction = "ReportPartCheckGeometryAction".Localized();
            this.checkGeometryAffectorName = "ReportCheckGeometryAffectorName_1".Localized();
            this.requireCheckGeometryAction = "ReportRequiresActionCheckGeometryAction".Localized();
            this.requireCutoutCheckGeometryAction = "ReportCutoutRequiresCheckGeometryAction".Localized();
            this.noCollisionAction = "";

            this.sortKerfOutsidersPriorities = 0;
            this.sortSpecialOutsidersPrioritiesBelow = 250;
            this.sortCenterOutsidersPriorities = 900;
            this.sortCutoutsPriorities = 800;
            this.sortInCutoutsPriorities = 700;
            this.sortSpecialOutsidersPriorities = 1000;

            this.useSecondKerfOutsidersLevel = false;

            this.anotherExclusionReason = "ReportNotTested".Localized();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RebuildTree()
        {
            this.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RecursiveModifierNode(ref ContourNode node, NodePredicate matchPredicate)
        {
            if (matchPredicate(ref node))
            {
                return true;
            }

            // Children are visited depth-first in list order, and the walk stops at the first node
            // the predicate accepts, so lookups return the first match in that order.
            foreach (ContourNode child in node.children)
            {
                // A local copy is needed because a foreach variable cannot be passed by ref. Any
                // reassignment the predicate makes to the node does not reach the parent's child
                // list.
                ContourNode current = child;
                if (this.RecursiveModifierNode(ref current, matchPredicate))
                {
                    return true;
                }
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RecursiveModifierNode(ref ContourNode node, NodeAction action)
        {
            action(ref node);

            foreach (ContourNode child in node.children)
            {
                ContourNode current = child;
                RecursiveModifierNode(ref current, action);
            }
        }

        /// <summary>
        /// Gets a List of the unique IDs of every Contour in the tree.
        /// </summary>
        /// <returns>
        /// The List of unique IDs.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<int> GetIDs()
        {
            this.LockTreeRead("Getting a list of unique IDs.");
            List<int> uniqueIds = new List<int>();

            // The root holds no contour of its own and is skipped, so the list holds only real
            // contours, in depth-first order.
            RecursiveModifierNode(
                ref root,
                delegate (ref ContourNode searchNode)
                {
                    if (!searchNode.isRoot) uniqueIds.Add(searchNode.nestContour.UniqueID);
                });

            this.UnlockTreeRead();

            return uniqueIds;
        }

        /// <summary>
        /// Gets the nest contours with a specified parent contour.
        /// </summary>
        /// <returns>
        /// A list of the child contours with the specified parents unique ID
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<NestContour> GetChildContours(int parentID)
        {
            this.LockTreeRead("Getting child contours");
            List<NestContour> children = new List<NestContour>();
            // FindContour takes the read lock again while this method already holds it.
            ContourNode parentNode = FindContour(parentID);

            if (parentNode != null)
            {
                // The walk starts at the parent itself. If the parent is not the root, its own
                // contour is the first entry, followed by all descendants, not only its direct
                // children.
                RecursiveModifierNode(
                    ref parentNode,
                    delegate (ref ContourNode child)
                    {
                        if (!child.isRoot)
                            children.Add(child.nestContour);
                    }
                );
            }

            this.UnlockTreeRead();

            return children;
        }

        /// <summary>
        /// Gets a List of the unique IDs of each child in the tree from the SourceDigitalTemplate of a parent.
        /// </summary>
        /// <returns>
        /// The List of child unique IDs.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<int> GetIDsOfChildren(string sourceDigitalTemplate)
        {
            this.LockTreeRead("Getting IDs of children.");
            List<int> uniqueIds = new List<int>();

            RecursiveModifierNode(
                ref root,
                delegate (ref ContourNode searchNode)
                {
                    foreach (ContourNode child in searchNode.children)
                    {
                        if (child.nestContour.SourceDigitalTemplate.Equals(sourceDigitalTemplate))
                        {
                            uniqueIds.Add(child.nestContour.UniqueID);
                        }
                    }
                    // Returning false on every node makes this a full walk, so matching children
                    // under every parent are collected.
                    return false;
                });

            this.UnlockTreeRead();

            return uniqueIds;
        }

        /// <summary>
        /// Gets a List of the unique IDs of each child in the tree with a specified unique ID for their parent.
        /// </summary>
        /// <returns>
        /// The List of child unique IDs.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<int> GetIDsOfChildren(int parentID)
        {
            this.LockTreeRead("Getting IDs of children.");
            List<int> uniqueIds = new List<int>();

            RecursiveModifierNode(
                ref root,
                delegate (ref ContourNode searchNode)
                {
                    // This dereferences the root's nestContour as well, so the root node's contour
                    // must be readable here.
                    if (searchNode.nestContour.UniqueID == parentID)
                    {
                        foreach (ContourNode child in searchNode.children)
                        {
                            uniqueIds.Add(child.nestContour.UniqueID);
                        }

                        // Only the first node with this ID supplies children, and only direct
                        // children are listed, not deeper descendants.
                        return true;
                    }

                    return false;
                });

            this.UnlockTreeRead();

            return uniqueIds;
        }

        /// <summary>
        /// Finds the parent contour of a child with a specified unique ID
        /// </summary>
        /// <returns>
        /// The Parent ContourNode of the Child with the specified uniqueID OR null if no match is found.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContourNode FindParentNode(int uniqueID)
        {
            this.LockTreeRead($"Finding parent of contour {uniqueID}.");
            ContourNode node = null;

            RecursiveModifierNode(
                ref root,
                delegate (ref ContourNode searchNode)
                {
                    if (searchNode.FindChild(uniqueID) != null)
                    {
                        node = searchNode;
                        return true;
                    }

                    return false;
                }
                );

            this.UnlockTreeRead();

            return node;
        }

        /// <summary>
        /// Finds a Contour with a specified unique ID
        /// </summary>
        /// <returns>
        /// The Contour with the specified uniqueID OR null if no match is found
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContourNode FindContour(int uniqueID)
        {
            this.LockTreeRead($"Finding contour {uniqueID}.");
            ContourNode retVal = null;

            RecursiveModifierNode(
                ref root,
                delegate (ref ContourNode searchNode)
                {
                    if (searchNode.nestContour.UniqueID == uniqueID)
                    {
                        retVal = searchNode;
                        return true;
                    }
                    return false;
                });

            this.UnlockTreeRead();

            return retVal;
        }

        /// <summary>
        /// Finds a Contour with a specified name
        /// </summary>
        /// <returns>
        /// The Contour with the specified name OR null if no match is found
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContourNode FindContour(string name)
        {
            this.LockTreeRead($"Finding contour {name}.");
            ContourNode retVal = null;

            RecursiveModifierNode(
                ref root,
                delegate (ref ContourNode searchNode)
                {
                    if (searchNode.nestContour.ToString().Equals(name))
                    {
                        retVal = searchNode;
                        return true;
                    }
                    return false;
                });

            this.UnlockTreeRead();

            return retVal;
        }

        /// <summary>
        /// Finds the parent contour of a Child with a specified unique ID
        /// </summary>
        /// <returns>
        /// (the Parent ContourNode.Contour of the Contour with the specified uniqueID) OR (null if no match is found).
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NestContour FindParent(int childUniqueID)
        {
            this.LockTreeRead($"Finding parent of contour {childUniqueID}.");
            ContourNode node = null;

            RecursiveModifierNode(
                ref root,
                delegate (ref ContourNode searchNode)
                {
                    if (searchNode.FindChild(childUniqueID) != null)
                    {
                        node = searchNode;
                        return true;
                    }
                    return false;
                }
            );

            this.UnlockTreeRead();

            return node?.nestContour;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the tree is enabled to perform check geometry with its Contours (privileging Contour geometries instead of its embedded slab drawings).
        /// </summary>
        /// <value>
        /// true if this tree should collide with shape geometry instead of shape drawings.
        /// </value>
        public bool CollideWithCheckGeometry
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                this.LockTreeRead("Determining if the contour tree should collide with part geometry.");
                bool retVal = this.collideWithCheckGeometry;
                this.UnlockTreeRead();
                return retVal;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.LockTreeModification($"Changing \"{nameof(this.CollideWithCheckGeometry)}\" value in the contour tree to {value}.");
                this.collideWithCheckGeometry = value;
                this.UnlockTreeModification();
            }
        }

        /// <summary>
        /// Determines whether a contour is currently colliding with another one
        /// </summary>
        /// <param name="c">The Contour to test for collision.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasCollision(Contour c)
        {
            NestContour contour = c as NestContour;
            if (contour == null)
                return false;

            return this.HasCollision(contour, new List<Marker>(), this.collideWithCheckGeometry, true, out _).Count > 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RecursiveCheck(NestContour a, NestContour b, List<Marker> intersections, bool lowestLevel, out CollisionLevel retVal)
        {
            if (lowestLevel)
            {
                CheckCollisionObjectPoly(a, b, intersections, out retVal);
                return false;
            }

            // The first call always recurses once with lowestLevel set. That inner call runs the
            // polygon check and returns false, so this method always returns false and
            // CheckCollisionIntruding reports true for this path.
            lowestLevel = true;
            if (!this.RecursiveCheck(a, b, intersections, lowestLevel, out retVal))
                return false;

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalculateCutoutIntruding(NestContour a, NestContour b, List<Marker> intersections, ref double b_proportionForInner, out CollisionLevel retVal)
        {
            retVal = CollisionLevel.None;
            List<BasicPoint> testList = new List<BasicPoint>();
            int intersectionCount = 0;
            // The caller's marker list is emptied here, so markers from an earlier contour in the
            // same HasCollision walk do not survive this check.
            intersections.Clear();
            foreach (NestContour poly in b.Children)
            {
                intersectionCount += poly.FindIntersections(a, out List<BasicPoint> intersectedPoints, false);
                testList.AddRange(intersectedPoints);
            }

            foreach (BasicPoint intersection in testList)
                intersections.Add(new Marker(intersection));
            if (intersectionCount > 0)
            {
                // Integer division halves the hit count before the ratio is taken: 5 hits over 2
                // nested polygons gives (5 / 2) / 2 = 1.0, not 1.25. Each pair of crossings is
                // counted as one pass through a polygon.
                b_proportionForInner = (double)(intersectionCount / 2) / b.Children.Count;
                if (b.Crossing == CrossingType.Crossable)
                {
                    // A crossable cutout with hits keeps a small positive proportion of 0.01. This
                    // stops a single hit, which halves to zero, from reading as no intrusion.
                    if (b_proportionForInner <= 0)
                        b_proportionForInner = 0.01;
                }

                else
                {
                    if (b_proportionForInner <= 0)
                        b_proportionForInner = 0;
                }
                retVal = CollisionLevel.WarningPart;
            }
        }

        /// <summary>
        /// Check for collision of two Contours
        /// </summary>
        /// <param name="a">The first Contour</param>
        /// <param name="b">The second Contour</param>
        /// <param name="intersections">The intersections between a and b</param>
        /// <param name="retVal">Variable to hold the Collision level of the check</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckCollisionIntruding(NestContour a, NestContour b, List<Marker> intersections, out CollisionLevel retVal)
        {
            bool hasNestedPolies = b.Children.Count > 0;

            if (b.Crossing == CrossingType.Uncrossable && CutClassHelper.IsInnerCut(b) && hasNestedPolies)
            {
                double b_proportionForInner = 0;
                CalculateCutoutIntruding(a, b, intersections, ref b_proportionForInner, out retVal);

                // True only when the halved hit count per polygon equals the number of nested
                // polygons, within CMP_TOL. With 2 nested polygons and 4 hits the proportion is
                // 1.0, so 2 - 1.0 is not zero and the result is false.
                return Math.Abs((b.Children.Count - b_proportionForInner) - 0) < CMP_TOL;
            }
            else
            {
                if (hasNestedPolies)
                {
                    // The negated recursion result is returned here. Because RecursiveCheck always
                    // returns false, contours with nested polygons that reach this branch always
                    // count as intruding.
                    return !this.RecursiveCheck(a, b, intersections, hasNestedPolies, out retVal);
                }
                else
                {
                    //plain check-all
                    CheckCollisionObjectPoly(a, b, intersections, out retVal);
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the unique ID of the contour closest to a picked vector.
        /// </summary>
        /// <param name="pickVector">The picked vector</param>
        /// <param name="excluded">Contours to leave out of the search</param>
        /// <param name="tolerance">The search tolerance</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetClosestContour(BasicPickVector pickVector, List<NestContour> excluded, double tolerance, bool preview = false)
        {
            // Passing true for use3D makes picks by vector always use the 3D search.
            return GetClosestContour(new BasicLine(pickVector.startingPoint, pickVector.endPoint), new TParameter(0), excluded, tolerance, true, preview);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetClosestContour(IBasicGeometry edge, TParameter location, List<NestContour> excluded, double tolerance, bool use3D = false, bool preview = false)
        {
            this.LockTreeRead($"Getting contour closest to location");
            int retVal = 0;

            List<NestContour> potentials = this.root.GetContourReferenceChildrenWithEdge(edge, use3D, location, tolerance, excluded);

            if (potentials.Count > 0)
            {
                // Only the first candidate in the order returned by
                // GetContourReferenceChildrenWithEdge is used. The result is 0 when nothing lies
                // within tolerance.
                retVal = potentials.First().UniqueID;
            }

            this.UnlockTreeRead();

            return retVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<int> HasCollision(NestContour contour, List<Marker> intersections, bool useCheckGeometry, bool includeKerf, out CollisionLevel level, CancellationToken token = default(CancellationToken))
        {
            this.LockTreeRead($"Checking if contour {contour} has a collision.");

            List<int> colliders = new List<int>();
            CollisionLevel highestLevel = CollisionLevel.None;
            bool finished = false;

            RecursiveModifierNode(
                ref root,
                delegate (ref ContourNode searchNode)
                {
                    // The walk cannot stop early because NodeAction returns nothing, so this flag
                    // and the token turn the rest of the visits into no-ops.
                    if (finished || token.IsCancellationRequested)
                        return;

                    List<ContourNode> reference;
                    // Without check geometry, children are compared in 2D. With it, children are
                    // filtered by the node's position along Z.
                    if (!useCheckGeometry)
                        reference = searchNode.CollidableChildren(); //2D check
                    else reference = searchNode.CollidableChildren(searchNode.nestContour.GetWeightedCenter()); //Z-axis check

                    foreach (ContourNode child in reference)
                    {
                        if (token.IsCancellationRequested)
                            return;
                        // The contour itself and contours related to it are never reported as
                        // colliders.
                        if (child.nestContour.UniqueID == contour.UniqueID || child.IsInRelationWith(contour)) continue;

                        // A hit counts only when the collider is not in the same relation branch
                        // as the tested contour.
                        if (CheckCollisionIntruding(contour, child.nestContour, intersections, out CollisionLevel levelTemp)
                            && !this.ContainsIdInRelationBranch(child.nestContour.UniqueID, contour.UniqueID))
                        {
                            colliders.Add(child.nestContour.UniqueID);
                            if (levelTemp > highestLevel)
                            {
                                //Report the one with a higher CollisionLevel.
                                highestLevel = levelTemp;
                            }
                        }
                    }

                    // Once two or more colliders have been found, the level is forced to Collider
                    // and later nodes are skipped. The list may therefore hold only part of all
                    // colliders.
                    if (colliders.Count > 1)
                    {
                        highestLevel = CollisionLevel.WarningPart;
                        finished = true;
                    }
                }
            );

            this.UnlockTreeRead();

            level = highestLevel;
            return colliders;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<int> HasCollision(int id, List<Marker> intersections, out CollisionLevel level)
        {
            // This dereferences the result directly, so the ID must exist in the tree.
            NestContour contour = this.FindContour(id).nestContour;
            return HasCollision(contour, intersections, this.collideWithCheckGeometry, true, out level);
        }

        /*
            Parents have a lower level than their children, so only collisions between contours of the same level matter:
            for each level of the tree, find all the nodes and see if they collide with their siblings.
            */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckContourCollision()
        {
            this.LockTreeRead("Checking contour collision.");

            RecursiveModifierNode(
                ref root,
                delegate (ref ContourNode searchNode)
                {
                    foreach (ContourNode child in searchNode.children)
                    {
                        // This uses the bool overload, which takes its own read lock for every
                        // child. The loop stops at the first child of a parent found colliding.
                        if (this.HasCollision(child.nestContour))
                        {
                            break;
                        }
                    }
                }
            );

            this.UnlockTreeRead();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Conditional("DEBUG")]
        private void ContourSafetyAssertion(NestContour a, ContourNode node)
        {
            Debug.Assert(node != null);

            NestContour parent = node.nestContour;
            Debug.Assert(parent != null);

            List<NestContour> invalidChildren = node.children.Where(
                delegate (ContourNode child)
                {
                    return child.nestContour.Crossing == CrossingType.Unrestricted
                    || child.nestContour.Crossing == CrossingType.Crossable;
                }
            ).Select(
                delegate (ContourNode child)
                {
                    return child.nestContour;
                }
            ).ToList();

            Debug.Assert(invalidChildren.Count == 0);
        }

        /// <summary>
        /// Gets the highest unique ID of the normal contours in the tree
        /// </summary>
        /// <returns>The highest unique ID of a normal contour</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int MaxNormalID()
        {
            this.LockTreeRead("Generating new ID for a contour.");
            int maxIndex = 0;

            RecursiveModifierNode(
                ref this.root,
                delegate (ref ContourNode searchNode)
                {
                    // Only contours whose Type has a non-negative value count toward the maximum.
                    // With no such contour the result is 0.
                    if (!searchNode.nestContour.IsOuterContour)
                        maxIndex = Math.Max(maxIndex, searchNode.nestContour.UniqueID);
                });

            this.UnlockTreeRead();

            return maxIndex;
        }

        /// <summary>
        /// Method to add a Contour to the tree
        /// </summary>
        /// <param name="contour">Contour to be contained in slab</param>
        /// <param name="parentID">unique ID of parent to add contour to</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddContour(NestContour contour, int parentID)
        {
            return this.AddContour(contour, parentID, -1);
        }

        /// <summary>
        /// Method to add a Contour to the tree
        /// </summary>
        /// <param name="contour">Contour to be contained in slab</param>
        /// <param name="parentID">unique ID of parent to add contour to</param>
        /// <param name="nodeIndex">Index of node to add contour to</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddContour(NestContour contour, int parentID, int nodeIndex)
        {
            this.LockTreeModification($"Adding contour {contour.UniqueID}.");
            // Parent ID 0 (the slab outline's, at the root) hangs the contour from the root.
            ContourNode parentNode = parentID == 0 ? this.root : this.FindContour(parentID);
            if (parentNode == null)
            {
                this.UnlockTreeModification();
                return false;
            }

            ContourNode node = new ContourNode { nestContour = contour, parent = parentNode };
            // An index outside the parent's children appends the node.
            if (nodeIndex < 0 || nodeIndex > parentNode.children.Count)
                parentNode.children.Add(node);
            else
                parentNode.children.Insert(nodeIndex, node);

            if (this.InTransaction())
                this.currentStateChanges.Add(new ContourAddRemoveChange(this, true, contour, parentID, nodeIndex));
            this.UnlockTreeModification();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckSelfIntersectionsSpecial(NestContour a)
        {
            // Every ordered pair (i, j) is tested, so each pair of polygons is checked twice. The
            // kerf is toggled at most once, on the first overlap found.
            for (int i = 0; i < a.Children.Count; i++)
            {
                for (int j = 0; j < a.Children.Count; j++)
                {
                    List<BasicPoint> intersections;
                    if (i != j && a.Children[i].FindIntersections(a.Children[j], out intersections, true) > 0)
                    {
                        CutClassHelper.ToggleKerf(a);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Replace a contour in the tree with another one
        /// </summary>
        /// <param name="contour">The Contour to replace</param>
        /// <param name="replacement">The Contour to put in its place</param>
        /// <param name="toAdd">An optional Contour to add as child of the replacement</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ReplaceContour(NestContour contour, NestContour replacement, NestContour toAdd = null)
        {
            this.LockTreeModification("Replacing contour.");
            bool retVal = this.RecursiveModifierNode(
                ref this.root,
                delegate (ref ContourNode searchNode)
                {
                    return searchNode.ReplaceContour(contour, replacement);
                });

            // The extra contour is added under the replacement's ID after the swap, while the
            // modification lock is still held.
            if (toAdd != null)
                this.AddContour(toAdd, replacement.UniqueID);
            this.UnlockTreeModification();

            return retVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RecursiveDeleteContour(ref ContourNode node, int uniqueID)
        {
            // A node removes only its direct children, so the search asks each parent in turn.
            // Deletion stops at the first parent that removes the ID.
            if (node.DeleteChild(uniqueID))
                return true;

            foreach (ContourNode child in node.children)
            {
                ContourNode current = child;
                if (RecursiveDeleteContour(ref current, uniqueID))
                {
                    return true;
                }
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DeleteContour(int uniqueID)
        {
            // Unlike the other mutators, this runs without taking the modification lock.
            return this.RecursiveDeleteContour(ref this.root, uniqueID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private UnitArea<Millimeter> GetSurfaceArea(bool excludeNested)
        {
            this.LockTreeRead("Getting surface area of tree.");

            UnitArea<Millimeter> totalArea = new UnitArea<Millimeter>(0);

            RecursiveModifierNode(
                ref root,
                delegate (ref ContourNode searchNode)
                {
                    // When nested contours are excluded, only level-1 contours are summed. In
                    // either mode, a contour must also be ready for nest to add its area.
                    if ((excludeNested && searchNode.nestContour.ContourLevel == 1) || !excludeNested)
                        if (searchNode.nestContour.IsReadyForNest)
                            totalArea = (UnitArea<Millimeter>)(totalArea + searchNode.nestContour.GetArea());
                });

            this.UnlockTreeRead();

            return totalArea;
        }

        /// <summary>
        /// Retrieve the state information of the slab
        /// </summary>
        /// <param name="info">a dictionary of key value pairs that describe the current state of the event</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetInfo(ref Dictionary<String, Object> info)
        {
            // locking
            this.LockTreeRead("Getting information.");

            // This counts only the top-level children of the root, not every contour in the tree.
            info.Add("Total Number of Contours", this.root.children.Count);
            // The slab area from global settings is subtracted from the summed contour area. The
            // remnants figure also subtracts the remnant area.
            info.Add("Total Useable Area", ((double)this.GetSurfaceArea(true) - this.SlabArea));
            info.Add("Total Useable Area (Including Remnants)", ((double)this.GetSurfaceArea(false) - this.SlabArea - this.RemnantArea));

            //unlocking
            this.UnlockTreeRead();
        }


        /// <summary>
        /// Called to start a transaction.
        /// </summary>
        /// <param name="changeList">the actual list of changes to undo/redo if necessary</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void StartTransaction(CompositeStateChange changeList)
        {
            this.currentStateChanges = changeList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelNullTransactions()
        {
            if (this.currentStateChanges == null)
                return;
            // A transaction that recorded no changes is ended here, so InTransaction reports false
            // afterwards.
            if (this.currentStateChanges.Count == 0)
                this.EndTransaction();
        }

        /// <summary>
        /// Called to end a transaction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void EndTransaction()
        {
            this.currentStateChanges = null;
        }

        /// <summary>
        /// Whether the origin is currently handling a transaction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool InTransaction()
        {
            return (this.currentStateChanges != null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Update(AbstractStateChange change)
        {
            change.target = this;
            if (!this.Apply(change, false))
                return false;
            if (this.InTransaction())
                this.currentStateChanges.Add(change);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Revert(AbstractStateChange change)
        {
            return this.Apply(change, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Repeat(ref AbstractStateChange change)
        {
            return this.Apply(change, false);
        }

        /// <summary>
        /// Adds or removes the contour of an add/remove change (reverting swaps the two); the replay
        /// itself is not recorded in the open transaction.
        /// </summary>
        private bool Apply(AbstractStateChange change, bool revert)
        {
            ContourAddRemoveChange addRemove = change as ContourAddRemoveChange;
            if (addRemove == null || addRemove.contour == null)
                return false;
            CompositeStateChange recording = this.currentStateChanges;
            this.currentStateChanges = null;
            bool done = addRemove.isAdd != revert
                ? this.AddContour(addRemove.contour, addRemove.parentID, addRemove.nodeIndex)
                : this.DeleteContour(addRemove.contour.UniqueID);
            this.currentStateChanges = recording;
            if (done)
                this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(null));
            return done;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<CollisionExcludedNestContour> GetCollisionExcludedIn(BasicMatrix pointCloudMatrix, double dotTolerance, List<NestContour> excluded)
        {
            List<CollisionExcludedNestContour> retVal = new List<CollisionExcludedNestContour>();
            LockTreeRead($"Getting {nameof(ContourNode)}s which are represented in a {nameof(BasicMatrix)}.");

            foreach (ContourNode node in this.root.children)
            {
                if (!excluded.Contains(node.nestContour))
                {
                    BasicPoint queryPoint = node.nestContour.GetWeightedCenter();

                    double distance = 0;
                    // This keeps the smallest distance within tolerance. The contour is excluded
                    // if any row of the point cloud lies within dotTolerance of its position.
                    double min = double.MaxValue;
                    for (int r = 0; r < 4; r++)
                    {
                        BasicPoint point = new BasicPoint(pointCloudMatrix[r, 0], pointCloudMatrix[r, 1], pointCloudMatrix[r, 2]);

                        distance = queryPoint.DistanceTo(point);

                        if (distance <= dotTolerance && distance < min)
                        {
                            min = distance;
                        }
                    }

                    if (min <= dotTolerance)
                    {
                        NestContour contour = node.nestContour;
                        retVal.Add(new CollisionExcludedNestContour(contour, anotherExclusionReason.Localized()));
                    }
                }
            }

            UnlockTreeRead();

            return retVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<Pick> GetCollisionExcludedIn(BasicPlane plane, double dotTolerance, List<NestContour> excluded, List<NestContour> parts)
        {
            List<Pick> retVal = new List<Pick>();
            LockTreeRead($"Getting {nameof(ContourNode)}s which are represented in a {nameof(BasicPlane)}.");

            foreach (ContourNode node in this.root.children)
            {
                if (!excluded.Contains(node.nestContour))
                {
                    BasicPoint queryPoint = node.nestContour.GetWeightedCenter();
                    BasicPoint intersection;

                    // The ray is cast from the contour position along the plane normal, so the
                    // distance is measured perpendicular to the plane.
                    if (plane.Intersect(queryPoint, plane.Normal, out intersection))
                    {
                        double distance = 0;
                        distance = queryPoint.DistanceTo(intersection);

                        if (distance <= dotTolerance)
                        {
                            BasicPoint localPoint = intersection;

                            // The contour position is added to the intersection point, which is
                            // itself measured from that position, so the picked point is offset
                            // twice from the origin.
                            localPoint += node.nestContour.GetWeightedCenter();

                            NestContour contour = node.nestContour;

                            // The pick names the contour; its check geometry (the cutout boundary)
                            // and its parent's are read from it and from the parts list.
                            Pick item = new Pick(contour, -1, new BasicPickVector(localPoint + plane.Normal, localPoint), 0);
                            retVal.Add(item);

                            // The caller's list is filled alongside the returned picks, and the
                            // two lists stay in the same order.
                            parts.Add(contour);
                        }
                    }
                }
            }

            UnlockTreeRead();

            return retVal;
        }
    }
}
