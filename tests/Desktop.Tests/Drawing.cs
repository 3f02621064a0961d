using System.Collections.ObjectModel;
using System.ComponentModel;
using FenreLor;
using MeldaRen;

namespace Desktop.Tests
{
    /// <summary>
    /// A drawing for 009's graphics view models: its elements as given, its input requests kept.
    /// </summary>
    class Drawing : IGeometricModel
    {
        readonly ObservableCollection<InputRequest> requests = new ObservableCollection<InputRequest>();
        public event PropertyChangedEventHandler PropertyChanged;
        public ReadOnlyCollection<AbstractInteractiveGeometryModel> Elements { get; set; }
        public PickModel PickModel { get; set; } = new PickModel();
        public void AddElement(AbstractInteractiveGeometryModel element) { }
        public void ReplaceElement(AbstractInteractiveGeometryModel element, AbstractInteractiveGeometryModel replacement) { }
        public void AddInputRequest(InputRequest request) { requests.Add(request); }
        public void RemoveInputRequest(InputRequest request) { requests.Remove(request); }
        public ReadOnlyObservableCollection<InputRequest> InputRequests => new ReadOnlyObservableCollection<InputRequest>(requests);
    }
}
