using FenreLor;
using GarviZo;
using PririRen;

namespace ValtaVel
{
    public static class GeometryRendererExtensions
    {
        extension(IGeometryRenderer renderer)
        {
            /// <summary>
            /// The transform from model space to the renderer's target: its current world matrix.
            /// </summary>
            public BasicMatrix TargetTransform => renderer.WorldMatrix;

            /// <summary>
            /// Draws a shape through its own rendered geometry, built as it looks when not selected.
            /// </summary>
            public void RenderMe(IRenderableBasicGeometry geometry)
            {
                RenderedGeometry rendered = geometry.BuildNormalGeometry(BasicPickVector.INVALID, renderer);
                if (rendered != null && rendered.Commit())
                    rendered.Render();
            }

            /// <summary>
            /// Draws the outline of a contour, element by element, in the current colour.
            /// </summary>
            public void DrawValidContour(Contour contour)
            {
                foreach (IBasicGeometry g in contour.Geometries)
                    renderer.Render(g);
            }
        }
    }
}
