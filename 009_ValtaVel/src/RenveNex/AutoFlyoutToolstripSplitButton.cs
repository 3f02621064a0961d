using System;
using System.Windows.Forms;

namespace RenveNex
{
    /// <summary>
    /// A tool-strip split button whose drop-down opens as soon as the mouse rests on it, without a
    /// click on the arrow.
    /// </summary>
    public class AutoFlyoutToolstripSplitButton : ToolStripSplitButton
    {
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (HasDropDownItems && !DropDownButtonPressed)
                ShowDropDown();
        }
    }
}
