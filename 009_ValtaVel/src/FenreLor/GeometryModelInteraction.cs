/*
 * Holds interaction flags, view and pick vector as bindable properties for data binding.
 */
using PririRen;
using GarviZo;
using ObveRex;
using ValtaVel;
using Prism.Commands;
using Prism.Mvvm;
using System;



namespace FenreLor
{
    public class GeometryModelInteraction : BindableBase
    {
        private InteractionFlags flags;
        private InteractionViews view;
        private BasicPickVector pickVector;

        /// <summary>
        /// SetProperty stores the value and raises PropertyChanged only when it differs from the
        /// stored one.
        /// </summary>
        public InteractionFlags Flags { get { return this.flags; } set { this.SetProperty(ref this.flags, value); } }
        public InteractionViews View { get { return this.view; } set { this.SetProperty(ref this.view, value); } }
        public BasicPickVector PickVector { get { return this.pickVector; } set { this.SetProperty(ref this.pickVector, value); } }

        public GeometryModelInteraction()
        {
        }
    }
}
