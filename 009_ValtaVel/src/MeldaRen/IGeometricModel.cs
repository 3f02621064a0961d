/*
 * Contract for a model of interactive geometry elements with a pick model and a list of pending
 * input requests. It raises PropertyChanged through INotifyPropertyChanged.
 */
using System.Xml.Serialization;
using FenreLor;
using ObveRex;
using GarviZo;
using PririRen;
using ValtaVel;
using System.Windows.Media.Media3D;
using Microsoft.VisualBasic;
using System.Windows;
using System.Windows.Controls;
using System.Data.SqlTypes;

namespace MeldaRen
{
  public interface IGeometricModel : System.ComponentModel.INotifyPropertyChanged
  {
    System.Collections.ObjectModel.ReadOnlyCollection<AbstractInteractiveGeometryModel> Elements { get; set; }

    PickModel PickModel { get; set; }

    void AddElement(AbstractInteractiveGeometryModel element);

    void ReplaceElement(AbstractInteractiveGeometryModel element, AbstractInteractiveGeometryModel replacement);

    void AddInputRequest(InputRequest request);

    void RemoveInputRequest(InputRequest request);

    /// <summary>
    /// The collection is read-only and observable, so callers change it through AddInputRequest and
    /// RemoveInputRequest and can watch it for changes.
    /// </summary>
    System.Collections.ObjectModel.ReadOnlyObservableCollection<InputRequest> InputRequests { get; }
  }
}
