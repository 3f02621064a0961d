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
