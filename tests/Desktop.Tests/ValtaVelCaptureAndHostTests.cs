using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using GarviZo;
using GarviZo.Unit;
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
        public void PixelSizesKeepTheirAxesThroughXmlAndCountTheAreaTheyCover()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MillimetersPerPixel));
            StringWriter text = new StringWriter();
            serializer.Serialize(text, new MillimetersPerPixel(0.5, 0.25));
            MillimetersPerPixel read = (MillimetersPerPixel)serializer.Deserialize(new StringReader(text.ToString()));
            Assert.Equal(0.5, read.MillimetersPerPixelX, 9);
            Assert.Equal(0.25, read.MillimetersPerPixelY, 9);

            serializer = new XmlSerializer(typeof(PixelsPerMillimeter));
            text = new StringWriter();
            serializer.Serialize(text, new PixelsPerMillimeter(10, new Millimeter(4)));
            Assert.Equal(10.0, ((PixelsPerMillimeter)serializer.Deserialize(new StringReader(text.ToString()))).GetPixels(new Millimeter(4)), 9);

            // A square metre is a million square millimetres: 8 million pixels of 0.5 by 0.25 mm.
            Assert.Equal(8e6, new MillimetersPerPixel(0.5, 0.25).GetPixels(new UnitArea<Meter>(1)), 3);
        }
    }
}
