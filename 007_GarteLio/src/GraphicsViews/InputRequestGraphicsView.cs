using System;
using System.ComponentModel;
using System.Windows.Controls;
using ValtaVel;
using MeldaRen;
using RenveNex;
using FenreLor;
using PelleVio;
using System.Windows;
using System.Linq;
using QuantumBitDesigns.Core;

namespace GraphicsViews
{
    /// <summary>
    /// A graphics view that hosts input boxes in a panel and rebuilds them when the input requests
    /// change.
    /// </summary>
    internal class InputRequestGraphicsView : GraphicsView
    {
        private Panel grid;

        /// <summary>
        /// The boxes stand on a canvas of their own until a panel is given.
        /// </summary>
        private void InitializeView()
        {
            if (grid == null)
                grid = new Canvas();
        }

        /// <summary>
        /// The panel is the underlying grid field, so setting it replaces the grid itself.
        /// </summary>
        public Panel InputPanel
        {
            get
            {
                return grid;
            }
            set
            {
                grid = value;
            }
        }
        public override void KeyCommand(System.Windows.Forms.Keys code)
        {
            base.KeyCommand(code);
        }
        protected override void model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only an InputRequests change rebuilds the boxes; every change is still forwarded
                // below.
                case "InputRequests":
                    SetupInputBoxes();
                    break;
            }
            model_InputRequestPropertyChanged(sender, e);
        }
        /// <summary>
        /// Every other change goes to the view's own handling.
        /// </summary>
        private void model_InputRequestPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.model_PropertyChanged(sender, e);
        }

        /// <summary>
        /// Old boxes are cleared first so that a rebuild does not leave the previous controls in
        /// place.
        /// </summary>
        private void SetupInputBoxes()
        {
            // Clear previous controls.
            ClearInputBoxes();
            if (viewModel == null)
                return;
            InitializeView();
            // A request the user answers gets a box to type in; a read-only one shows its value.
            foreach (InputRequest request in viewModel.InputRequests)
            {
                if (request.ReadOnly)
                {
                    grid.Children.Add(new LabelUnits2 { Value = request.ResponseDimension, Tag = request });
                    continue;
                }
                TextBoxUnits2 box = new TextBoxUnits2 { Value = request.ResponseDimension, Tag = request };
                box.ValueChanged += InputBox_Changed;
                grid.Children.Add(box);
            }
            LayoutInputBoxes();
        }
        private void ClearInputBoxes()
        {
            if (grid == null)
                return;
            foreach (UIElement child in new System.Collections.Generic.List<UIElement>(grid.Children.OfType<UIElement>()))
            {
                if (child is TextBoxUnits2 tb)
                    RemoveTextBox(tb);
                else if (child is LabelUnits2 label)
                    RemoveLabel(label);
            }
        }
        /// <summary>
        /// The boxes stand one under the other, in the order of the requests.
        /// </summary>
        private void LayoutInputBoxes()
        {
            double top = 0;
            foreach (FrameworkElement box in grid.Children.OfType<FrameworkElement>())
            {
                Canvas.SetLeft(box, 0);
                Canvas.SetTop(box, top);
                top += double.IsNaN(box.Height) ? 26 : box.Height + 2;
            }
        }
        void RemoveTextBox(TextBoxUnits2 tb)
        {
            tb.ValueChanged -= InputBox_Changed;
            grid.Children.Remove(tb);
        }

        void RemoveLabel(LabelUnits2 label)
        {
            grid.Children.Remove(label);
        }
        /// <summary>
        /// A value typed in a box answers its request.
        /// </summary>
        private void InputBox_Changed(object sender, EventArgs e)
        {
            TextBoxUnits2 box = (TextBoxUnits2)sender;
            if (box.Tag is InputRequest request)
                request.ResponseDimension = box.Value;
        }
    }
}
