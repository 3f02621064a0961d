using PririRen;
using FenreLor;
using ValtaVel;

namespace Interactive
{
    /// <summary>
    /// Line marker in the interactive view. It is built from a BasicLine and implements both
    /// interfaces explicitly, so its members are reached only through those interfaces.
    /// </summary>
    class Cross : IInteractiveGeometry, IRenderableBasicGeometry
    {
        /// <summary>
        /// Holds what Render draws; DestroyRenderedGeometry is the matching release.
        /// </summary>
        private RenderedGeometry renderedGeometry;
        public Cross(BasicLine line) { }
        BoundingBox IInteractiveGeometry.Bounds { get { return null; } }

        /// <summary>
        /// Begin and End bracket each interaction, and Interact runs between them.
        /// </summary>
        void IInteractiveGeometry.Begin(BasicPickVector pick, InteractionFlags flags) { }

        RenderedGeometry IRenderableBasicGeometry.BuildHoverGeometry(BasicPickVector pick, IGeometryRenderer renderer)
        {
            return null;
        }

        RenderedGeometry IRenderableBasicGeometry.BuildNormalGeometry(BasicPickVector pick, IGeometryRenderer renderer)
        {
            return null;
        }

        RenderedGeometry IRenderableBasicGeometry.BuildSelectedGeometry(BasicPickVector pick, IGeometryRenderer renderer)
        {
            return null;
        }

        void IRenderableBasicGeometry.DestroyRenderedGeometry() { }
        void IInteractiveGeometry.End(BasicPickVector pick, InteractionFlags flags) { }

        string IInteractiveGeometry.GetHelp(BasicPickVector pick, InteractionFlags flags)
        {
            return null;
        }

        /// <summary>
        /// Returns default(Pick), so no member of Pick is set.
        /// </summary>
        Pick IInteractiveGeometry.HitTest(BasicPickVector pick)
        {
            return default(Pick);
        }

        /// <summary>
        /// Tolerance is the pick distance allowed during the drag from start to current.
        /// </summary>
        bool IInteractiveGeometry.Interact(BasicPickVector start, BasicPickVector current, InteractionFlags flags, double tolerance) { return true; }
        void IRenderableBasicGeometry.Render(IGeometryRenderer renderer) { }

        void IInteractiveGeometry.SetCollisionTest(HasCollision collisionTest) { }
    }
}
