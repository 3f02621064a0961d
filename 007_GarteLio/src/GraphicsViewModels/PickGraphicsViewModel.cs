/*
 * A graphics view model that owns the pick-point controller it is given at construction and
 * disposes of it along with itself.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SharpDX;
using SharpDX.Mathematics.Interop;
using MeldaRen;
using ValtaVel;
using FenreLor;
using ObveRex;
using PririRen;
using RenveNex;
using QuantumBitDesigns.Core;

namespace GraphicsViewModels
{
    internal class PickGraphicsViewModel : GraphicsViewModel
    {
        /// <summary>
        /// Held only so it can be disposed; nothing else here reads it.
        /// </summary>
        private readonly IDisposable _pickpointController;

        public PickGraphicsViewModel(IGeometricModel model, IDisposable pickpointController)
            : base(model)
        {
            _pickpointController = pickpointController;
        }

        void SelectedTab_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
        protected override void Dispose(bool disposing)
        {
            // The controller is released before the base does its own cleanup.
            _pickpointController.Dispose();
            base.Dispose(disposing);
        }
    }
}
