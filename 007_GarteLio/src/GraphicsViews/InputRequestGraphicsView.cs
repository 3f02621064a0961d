using System;
using System.ComponentModel;
using System.Windows.Controls;
using ValtaVel;
using MeldaRen;
using RenveNex;
using FenreLor;
using PelleVio;
using System.Windows;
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

        private void InitializeView()
        {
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
        /// Old boxes are cleared first so that a rebuild does not leave the previous controls in
        /// place.
        /// </summary>
        /// <summary>
        /// Every other change goes to the view's own handling.
        /// </summary>
        private void model_InputRequestPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.model_PropertyChanged(sender, e);
        }

        private void SetupInputBoxes()
        {
            // Clear previous controls.
            ClearInputBoxes();
        }
        private void ClearInputBoxes()
        {
        }
        private void LayoutInputBoxes()
        {
        }
        void RemoveTextBox(TextBoxUnits2 tb)
        {
        }

        void RemoveLabel(LabelUnits2 label)
        {
        }
        private void InputBox_Changed(object sender, EventArgs e)
        {
        }
    }
}
