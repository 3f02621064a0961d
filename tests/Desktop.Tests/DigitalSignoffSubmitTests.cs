using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ObtaNor.TelneVex2;
using Xunit;

namespace Desktop.Tests
{
    public class DigitalSignoffSubmitTests
    {
        [Fact]
        public void AJobsLayoutsComeWithTheFilesOfTheirFolders()
        {
            string jobs = Path.Combine(Path.GetTempPath(), "signoff-jobs-" + Guid.NewGuid());
            var item = new GarteLio.GallevanDatabase.JobItem { JobItemID = Guid.NewGuid(), BarcodeID = 7, Description = "Kitchen", Slabs = new List<GarteLio.GallevanDatabase.JobSlab>() };
            var job = new GarteLio.GallevanDatabase.Job { ID = "J100", JobItems = new List<GarteLio.GallevanDatabase.JobItem> { item } };
            string root = Path.Combine(jobs, "J100", item.JobItemID.ToString());
            Directory.CreateDirectory(root);
            foreach (string file in new[] { "kitchen.glb", "output2d_7.png", "A12d.png", "A13d.png" })
                File.WriteAllBytes(Path.Combine(root, file), new byte[] { 1 });
            try
            {
                var model = new DigitalSignoffModel(null, Guid.Empty);
                model.LoadLayouts(job, jobs);
                DigitalSignoffLayout layout = model.layouts.Single();
                Assert.Equal(("J100", 7, "Kitchen", "kitchen.glb"), (model.jobId, layout.layoutId, layout.layoutDescription, layout.glbFile));
                Assert.Equal(new[] { "A12d.png" }, layout.pictures2D);
                Assert.Equal(new[] { "A13d.png" }, layout.pictures3D);
            }
            finally
            {
                Directory.Delete(jobs, true);
            }
        }

        [Fact]
        public void SubmitPostsTheSelectedLayoutsFilesToTheService()
        {
            string root = Path.Combine(Path.GetTempPath(), "signoff-" + Guid.NewGuid());
            Directory.CreateDirectory(root);
            File.WriteAllBytes(Path.Combine(root, "kitchen.glb"), new byte[] { 1 });
            File.WriteAllBytes(Path.Combine(root, "output2d_7.png"), new byte[] { 2 });
            File.WriteAllBytes(Path.Combine(root, "A12d.png"), new byte[] { 3 });
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            try
            {
                var model = new DigitalSignoffModel(null, Guid.Empty) { ServerUrl = $"http://127.0.0.1:{port}/" };
                model.layouts.Add(new DigitalSignoffLayout
                {
                    layoutId = 7, DiskRoot = root, glbFile = "kitchen.glb", pictures2D = new List<string> { "A12d.png" },
                    Slabs = new List<Dictionary<string, string>> { new Dictionary<string, string> { ["InventoryID"] = "A1" } }
                });
                var viewModel = new DigitalSignoffViewModel(model);

                // No password: nothing can be sent.
                model.companyID = "C42";
                model.SaveCredentialsIfValid();
                Assert.False(viewModel.SubmitCommand.CanExecute(null));
                viewModel.Password = "secret";
                model.SaveCredentialsIfValid();
                Assert.True(viewModel.SubmitCommand.CanExecute(null));

                SignOffResponse response = null;
                var done = new ManualResetEventSlim();
                viewModel.SignOffCompleted += (s, e) => { response = e.Response; done.Set(); };
                Task<HttpListenerContext> request = listener.GetContextAsync();
                viewModel.SubmitCommand.Execute(null);

                HttpListenerContext context = request.Result;
                Assert.Equal("/signoff", context.Request.Url.AbsolutePath);
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.GetEncoding("iso-8859-1")))
                    body = reader.ReadToEnd();
                byte[] reply = Encoding.UTF8.GetBytes("{\"message\":\"received\",\"status\":1,\"url\":\"u\"}");
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();

                Assert.Contains("secret", body);
                string part = body.Substring(body.IndexOf("filename=signoff.zip"));
                part = part.Substring(part.IndexOf("\r\n\r\n") + 4);
                byte[] zipBytes = Encoding.GetEncoding("iso-8859-1").GetBytes(part.Substring(0, part.IndexOf("\r\n--")));
                using (var zip = new ZipArchive(new MemoryStream(zipBytes)))
                {
                    Assert.Equal(new[] { "A12d.png", "layout_7.glb", "output2d_7.png", "slabData7.csv" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal));
                    using (var csv = new StreamReader(zip.GetEntry("slabData7.csv").Open()))
                        Assert.Equal("\"InventoryID\"\r\n\"A1\"", csv.ReadToEnd().Trim());
                }
                Assert.True(done.Wait(10000));
                Assert.Equal("received", response.message);
            }
            finally
            {
                listener.Close();
                Directory.Delete(root, true);
            }
        }
    }
}
