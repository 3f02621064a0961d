using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ObtaNor.GarteLio.ViewModels;
using Xunit;

namespace Desktop.Tests
{
    public class GallevanCameraViewModelTests
    {
        [Fact]
        public void TheCameraListsItsNewestImages()
        {
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            try
            {
                var viewModel = new GallevanCameraViewModel($"http://127.0.0.1:{port}/");
                var images = viewModel.GetLastImagesAsync(2);

                HttpListenerContext context = listener.GetContext();
                Assert.Equal("/images/last?count=2", context.Request.Url.PathAndQuery);
                byte[] reply = Encoding.UTF8.GetBytes("[{\"id\":\"img7\"},{\"id\":\"img6\"}]");
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();

                Assert.Equal(new[] { "img7", "img6" }, images.Result.Select(i => i.Id));
            }
            finally
            {
                listener.Close();
            }
        }
    }
}
