using FenreLor;
using CalvoTia;
using System.ComponentModel;

namespace TelneVex
{
    /// <summary>
    /// Exposes the geometry list through a property so that changes can be announced to listeners.
    /// </summary>
    public interface IInteractiveGeometryModel : INotifyPropertyChanged
    {
        StateTrackingList<IInteractiveGeometry> InteractiveGeometry { get; set; }
    }
}
