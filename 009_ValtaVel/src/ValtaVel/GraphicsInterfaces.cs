using System;
using System.Collections.Generic;
using GarviZo;
using PririRen;
using System.Drawing.Imaging;
using Mat = GarviZo;
using FenreLor;
using ValtaVel.Styles;
using Imaging;
using CalvoTia;
using ZENTAREN;

namespace ValtaVel
{
    /// <summary>
    /// These enumerated values indicate the view of visibility
    /// </summary>
    [Flags]
    public enum VisibilityContext
    {
        // Absolute bits to isolate to a single context
        VCAll = 0b_0000_0000_0000_0000_0000_0000_0000_0001,
        VC1 = 0b_0000_0000_0000_0000_0000_0000_0000_0010,
        VC2 = 0b_0000_0000_0000_0000_0000_0000_0000_0100,
        VC3 = 0b_0000_0000_0000_0000_0000_0000_0000_1000,
        VC4 = 0b_0000_0000_0000_0000_0000_0000_0001_0000,
        VC5 = 0b_0000_0000_0000_0000_0000_0000_0010_0000,
        VC6 = 0b_0000_0000_0000_0000_0000_0000_0100_0000,
        VC7 = 0b_0000_0000_0000_0000_0000_0000_1000_0000,
        VC8 = 0b_0000_0000_0000_0000_0000_0001_0000_0000,
        VC9 = 0b_0000_0000_0000_0000_0000_0010_0000_0000,
        VC10 = 0b_0000_0000_0000_0000_0000_0100_0000_0000,
        VC11 = 0b_0000_0000_0000_0000_0000_1000_0000_0000,
        VC12 = 0b_0000_0000_0000_0000_0001_0000_0000_0000,
        VC13 = 0b_0000_0000_0000_0000_0010_0000_0000_0000,
        VC14 = 0b_0000_0000_0000_0000_0100_0000_0000_0000,
        VC15 = 0b_0000_0000_0000_0000_1000_0000_0000_0000,
        VC16 = 0b_0000_0000_0000_0001_0000_0000_0000_0000,
        VC17 = 0b_0000_0000_0000_0010_0000_0000_0000_0000,
        VC18 = 0b_0000_0000_0000_0100_0000_0000_0000_0000,
        VC19 = 0b_0000_0000_0000_1000_0000_0000_0000_0000,
        VC20 = 0b_0000_0000_0001_0000_0000_0000_0000_0000,
        VC21 = 0b_0000_0000_0010_0000_0000_0000_0000_0000,
        VC22 = 0b_0000_0000_0100_0000_0000_0000_0000_0000,
        VC23 = 0b_0000_0000_1000_0000_0000_0000_0000_0000,
        VC24 = 0b_0000_0001_0000_0000_0000_0000_0000_0000,
        VC25 = 0b_0000_0010_0000_0000_0000_0000_0000_0000,
        VC26 = 0b_0000_0100_0000_0000_0000_0000_0000_0000,
        VC27 = 0b_0000_1000_0000_0000_0000_0000_0000_0000,
        VC28 = 0b_0001_0000_0000_0000_0000_0000_0000_0000,
        VC29 = 0b_0010_0000_0000_0000_0000_0000_0000_0000,
        VC30 = 0b_0100_0000_0000_0000_0000_0000_0000_0000,
        /// <summary>
        /// The cast is unchecked because bit 31 is the sign bit of an int, so VC31 is a negative
        /// value.
        /// </summary>
        VC31 = unchecked((int)0b_1000_0000_0000_0000_0000_0000_0000_0000)
    }

    /// <summary>
    /// The TextAnchor enumeration specifies a point of reference for a textual string.
    /// </summary>
    public enum TextAnchor
    {
        /// <summary>
        /// LowerLeft is zero and therefore the default anchor; None comes last.
        /// </summary>
        LowerLeft,
        LowerCenter,
        LowerRight,
        CenterRight,
        UpperRight,
        UpperCenter,
        UpperLeft,
        CenterLeft,
        Center,
        None
    }

    /// <summary>
    /// Draws a range of primitives out of a shared vertex buffer.
    /// </summary>
    public interface ISubRender
    {
        // returns offset in vertex buffer from which geometry should be rendered
        uint Offset { get; }

        // returns the count of primitives to render starting at the offset.
        uint Count { get; }

        // returns any chained sub-renderers that can be rendered as part of this subrender
        List<ISubRender> Chain { get; }

        // delegate to call to do final object specificsteps for rendering
        // such as using a texture, SubRendererRenderHandler - the handler implementation should look for any
        // render attributes that need to be set prior to the draw call.
        SubRenderRenderHandler Renderer { get; }

        // indicates this subrender can be combined with another
        bool CanCombine(ISubRender r);

        // will combine this subRender with one that contains contiguous data in the current buffer
        ISubRender Combine(ISubRender r);

        // call up to the sub render's renderer delegate
        // ISubRender specifies its own handler to avoid having to track handlers in the hardware renderer
        void Render();
    }
}
