using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValtaVel
{
    // Events of the 3D views (D3DView, D3D11View), with the plain arguments each event's name
    // calls for.

    public delegate void OnMouseUpHandler(object sender, MouseEventArgs e);

    public delegate void OnMouseDownHandler(object sender, MouseEventArgs e);

    public delegate void OnMouseDoubleClickedHandler(object sender, MouseEventArgs e);

    public delegate void OnMouseMovedHandler(object sender, MouseEventArgs e);

    public delegate void OnMousePickHandler(object sender, MouseEventArgs e);

    public delegate void OnMouseEnterD3DHandler(object sender, EventArgs e);

    public delegate void OnMouseLeaveD3DHandler(object sender, EventArgs e);

    /// <summary>
    /// A window (rubber-band rectangle, in view pixels) was dragged out to select.
    /// </summary>
    public delegate void OnWindowSelectHandler(object sender, Rectangle window);

    public delegate void OnRenderHandler(object sender, EventArgs e);

    public delegate void PickVectorChangedHandler(object sender, EventArgs e);

    public delegate void CameraModifiedHandler(object sender, EventArgs e);

    public delegate void PropertyChangedHandler(object sender, string propertyName);

    public delegate void WorldMatrixChangedHandler(object sender, EventArgs e);

    /// <summary>
    /// Reports how far a snapshot of a view has got, in percent.
    /// </summary>
    public delegate void SnapshotProgress(uint percent);

    /// <summary>
    /// Which bunch of geometry D3DView.UpdateBunch rebuilds.
    /// </summary>
    public enum RenderType
    {
    }
}
