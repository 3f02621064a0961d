/*
 * Draws the headers of a TabControl itself. The constructor switches to OwnerDrawFixed and hooks
 * DrawItem, and on each repaint the handler fills a header with the selected or unselected colour.
 * It then translates and rotates the graphics 90 degrees so the optional image and the page text
 * run down the screen. The three colour properties set the fields that the handler reads on every
 * draw.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RenveNex
{

    public class TabsOnLeft : TabControl
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Tab text colour, exposed as DividerForeColor.
        /// </summary>
        private Color divColor = Color.FromArgb(200, 128, 115);
        /// <summary>
        /// Fill for tabs that aren't selected; only its Color is read when drawing.
        /// </summary>
        private SolidBrush divBrush = new SolidBrush(Color.FromArgb(200, 128, 115));
        /// <summary>
        /// Fill for the selected tab.
        /// </summary>
        private SolidBrush brhBrush = new SolidBrush(Color.FromArgb(255, 128, 128));

        public TabsOnLeft()
        {
            this.DrawMode = TabDrawMode.OwnerDrawFixed;
            this.DrawItem += new DrawItemEventHandler(this.TabsOnLeft_DrawItem);
            // Each value is read back through its property, so the brushes are rebuilt with the
            // same colours as the initialisers.
            this.divColor = this.DividerForeColor;
            this.divBrush = new SolidBrush(this.DividerBackColor);
            this.brhBrush = new SolidBrush(this.ActiveTabBackColor);
        }

        public Color DividerForeColor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.divColor;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.divColor = value;
            }
        }

        public Color DividerBackColor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.divBrush.Color;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Replacing the brush changes the unselected fill from the next repaint; nothing
                // here invalidates the control.
                this.divBrush = new SolidBrush(value);
            }
        }

        public Color ActiveTabBackColor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.brhBrush.Color;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.brhBrush = new SolidBrush(value);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TabsOnLeft_DrawItem(object sender, DrawItemEventArgs e)
        {
            TabPage page = this.TabPages[e.Index];
            bool selected = e.Index == this.SelectedIndex;
            // Only X and Y of screen are used: they set the rotated drawing's origin 0x13 pixels
            // right of the header's left edge, at its top.
            Rectangle screen = new Rectangle(new Point(e.Bounds.Location.X + 0x13, e.Bounds.Location.Y), new Size(0x18, 0x68));
            e.Graphics.ResetTransform();
            // Width and height are swapped from ItemSize; rectangle2 only sizes the image and text
            // positions below.
            Rectangle rectangle2 = new Rectangle(e.Bounds.Left, e.Bounds.Top, this.ItemSize.Height, this.ItemSize.Width);
            e.Graphics.FillRectangle(new SolidBrush(selected ? this.brhBrush.Color : this.divBrush.Color), e.Bounds);
            e.Graphics.TranslateTransform((float)screen.X, (float)screen.Y);
            // With y pointing down, a 90 degree turn makes the drawing's x axis run down the
            // screen, so text reads top to bottom.
            e.Graphics.RotateTransform(90f);
            // Pages with no ImageList, an ImageIndex of -1 or an index past the list's end get
            // text only.
            if (base.ImageList != null && page.ImageIndex >= 0 && page.ImageIndex < base.ImageList.Images.Count)
            {
                e.Graphics.DrawImageUnscaled(base.ImageList.Images[this.TabPages[e.Index].ImageIndex], new Point(0xa, rectangle2.Width - 0x26));
            }
            // In rotated space the text box is ItemSize.Width - 60 long and ItemSize.Height - 35
            // deep: ItemSize (200, 60) gives a box 140 by 25 at offset (2, 30).
            e.Graphics.DrawString(page.Text, e.Font, new SolidBrush(this.divColor), new RectangleF(2f, 30f, (float)rectangle2.Height - 60f, (float)rectangle2.Width - 35f));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.ResumeLayout(false);
        }
    }
}
