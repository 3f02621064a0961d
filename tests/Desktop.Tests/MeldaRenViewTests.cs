using System.Collections.ObjectModel;
using System.ComponentModel;
using FenreLor;
using MeldaRen;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// 009's graphics view model: the camera takes the view's size.
    /// </summary>
    public class MeldaRenViewTests
    {
        class Drawing : IGeometricModel
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public ReadOnlyCollection<AbstractInteractiveGeometryModel> Elements { get; set; }
            public PickModel PickModel { get; set; } = new PickModel();
            public void AddElement(AbstractInteractiveGeometryModel element) { }
            public void ReplaceElement(AbstractInteractiveGeometryModel element, AbstractInteractiveGeometryModel replacement) { }
            public void AddInputRequest(InputRequest request) { }
            public void RemoveInputRequest(InputRequest request) { }
            public ReadOnlyObservableCollection<InputRequest> InputRequests => new ReadOnlyObservableCollection<InputRequest>(new ObservableCollection<InputRequest>());
        }

        [Fact]
        public void TheCameraSeesTheWholeViewAndAMinimisedViewKeepsOnePixel()
        {
            using (var view = new GraphicsViewModel(new Drawing()))
            {
                view.SetViewport(800, 600);
                Assert.Equal(800, view.GetViewport().Width);
                Assert.Equal(600, view.GetViewport().Height);
                view.SetViewport(0, 0);
                Assert.Equal(1, view.GetViewport().Width);
                Assert.Equal(1, view.GetViewport().Height);
            }
        }
    }
}
