using FenreLor;
using CalvoTia;
using System.ComponentModel;

namespace TelneVex
{
    /// <summary>
    /// Exposes the geometry list through a property so that changes can be announced to listeners;
    /// the view model that shows it disposes it when done.
    /// </summary>
    public interface IInteractiveGeometryModel : INotifyPropertyChanged, System.IDisposable
    {
        StateTrackingList<IInteractiveGeometry> InteractiveGeometry { get; set; }
    }
}
