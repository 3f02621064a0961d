using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using FenreLor;
using GraphicsViewModels;
using MeldaRen;
using Xunit;

namespace Desktop.Tests
{
    public class PickGraphicsViewModelTests
    {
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

        class Controller : IDisposable
        {
            public int Disposals;
            public void Dispose() => Disposals++;
        }

        [Fact]
        public void DisposingTheViewDisposesItsPickpointController()
        {
            var controller = new Controller();
            var view = new PickGraphicsViewModel(new Drawing(), controller);

            view.Dispose();

            Assert.Equal(1, controller.Disposals);
            Assert.True(view.Disposed);
        }
    }
}
