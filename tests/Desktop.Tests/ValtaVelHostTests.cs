using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelleVio;
using ValtaVel;
using Xunit;

namespace Desktop.Tests
{
    public class ValtaVelHostTests
    {
        class MessagedView : D3D11View
        {
            public void Send(int msg, long wParam)
            {
                Message m = Message.Create(IntPtr.Zero, msg, new IntPtr(wParam), IntPtr.Zero);
                WndProc(ref m);
            }
        }

        [Fact]
        public void Direct3D11ViewRaisesItsEventsFromWindowMessages()
        {
            using (MessagedView view = new MessagedView())
            {
                string raised = "";
                view.AppActivated += (s, e) => raised += "activated ";
                view.AppDeactivated += (s, e) => raised += "deactivated ";
                view.PauseRendering += (s, e) => raised += "pause ";
                view.ResumeRendering += (s, e) => raised += "resume ";
                view.SystemSuspend += (s, e) => raised += "suspend ";
                view.MonitorChanged += (s, e) => raised += "monitor ";
                view.Screensaver += (s, e) => { raised += "screensaver "; e.Cancel = true; };
                view.Send(0x001C, 1);
                view.Send(0x001C, 0);
                view.Send(0x0231, 0);
                view.Send(0x0232, 0);
                view.Send(0x0218, 4);
                view.Send(0x007E, 0);
                view.Send(0x0112, 0xF140);
                Assert.Equal("activated deactivated pause resume suspend monitor screensaver ", raised);
            }
        }

        [Fact]
        public async Task AMailKeepsItsInlineImagesAttachmentRecipientAndBody()
        {
            string image = Path.Combine(Path.GetTempPath(), "MailImage" + Guid.NewGuid().ToString("N") + ".jpg");
            File.WriteAllBytes(image, new byte[] { 1, 2, 3 });
            try
            {
                MAPI mail = new MAPI();
                Assert.True(mail.AddInlineImage(image));
                Assert.True(mail.AddInlineImage(image));
                mail.AddAttachment(image);
                mail.AddRecipientTo("shop@mail.example");
                await mail.SendMailDirect("Layout", "See the layout.");
                Assert.Equal(2, mail.ToSend.Attachments.Count);
                Assert.Equal(new[] { image }, mail.ToSend.Files);
                Assert.Equal(new[] { "shop@mail.example" }, mail.ToSend.To);
                Assert.StartsWith("See the layout.<img src=\"cid:", mail.ToSend.Message.Text);
                Assert.Equal(2, Regex.Matches(mail.ToSend.Message.Text, "<img ").Count);
            }
            finally
            {
                File.Delete(image);
            }
        }
    }
}
