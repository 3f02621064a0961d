using System;
using FenreLor;
using GraphicsViewModels;
using MeldaRen;
using Xunit;

namespace Desktop.Tests
{
    public class PickGraphicsViewModelTests
    {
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
