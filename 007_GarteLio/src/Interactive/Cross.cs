using GarviZo;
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
        /// <summary>
        /// The line the marker stands on; the cross is it and its perpendicular through its middle.
        /// </summary>
        private readonly BasicLine line;
        public Cross(BasicLine line) { this.line = line; }
        BoundingBox IInteractiveGeometry.Bounds { get { return new BoundingBox(line.Start, line.End); } }

        /// <summary>
        /// Begin and End bracket each interaction, and Interact runs between them. A marker is not
        /// moved, so they have nothing to do.
        /// </summary>
        void IInteractiveGeometry.Begin(BasicPickVector pick, InteractionFlags flags) { }

        RenderedGeometry IRenderableBasicGeometry.BuildHoverGeometry(BasicPickVector pick, IGeometryRenderer renderer)
        {
            return Build(renderer, System.Drawing.Color.Yellow);
        }

        RenderedGeometry IRenderableBasicGeometry.BuildNormalGeometry(BasicPickVector pick, IGeometryRenderer renderer)
        {
            return Build(renderer, System.Drawing.Color.White);
        }

        RenderedGeometry IRenderableBasicGeometry.BuildSelectedGeometry(BasicPickVector pick, IGeometryRenderer renderer)
        {
            return Build(renderer, System.Drawing.Color.Red);
        }

        private RenderedGeometry Build(IGeometryRenderer renderer, System.Drawing.Color color)
        {
            ((IRenderableBasicGeometry)this).DestroyRenderedGeometry();
            renderer.BeginBuildRenderedGeometry();
            renderer.SetColor(color);
            ((IRenderableBasicGeometry)this).Render(renderer);
            renderedGeometry = renderer.EndBuildRenderedGeometry();
            return renderedGeometry;
        }

        void IRenderableBasicGeometry.DestroyRenderedGeometry()
        {
            renderedGeometry?.Dispose();
            renderedGeometry = null;
        }

        void IInteractiveGeometry.End(BasicPickVector pick, InteractionFlags flags) { }

        string IInteractiveGeometry.GetHelp(BasicPickVector pick, InteractionFlags flags)
        {
            return "Marker";
        }

        /// <summary>
        /// A pick whose line passes within the pick tolerance of the marker's line picks the marker;
        /// any other gives the bad pick.
        /// </summary>
        Pick IInteractiveGeometry.HitTest(BasicPickVector pick)
        {
            Pick hit = new Pick(this, 0, pick, 0);
            return pick.line != null && pick.line.DistanceTo(line) <= hit.Tolerance ? hit : Pick.BadPick;
        }

        /// <summary>
        /// Tolerance is the pick distance allowed during the drag from start to current. The marker
        /// does not move, so nothing changes.
        /// </summary>
        bool IInteractiveGeometry.Interact(BasicPickVector start, BasicPickVector current, InteractionFlags flags, double tolerance) { return false; }

        void IRenderableBasicGeometry.Render(IGeometryRenderer renderer)
        {
            BasicPoint middle = line.Start + line.Vector * 0.5;
            BasicVector half = new BasicVector(-line.Vector.y, line.Vector.x, 0) * 0.5;
            renderer.Render(line);
            renderer.Render(new BasicLine(middle - half, middle + half));
        }

        void IInteractiveGeometry.SetCollisionTest(HasCollision collisionTest) { }
    }
}
