/*
 * A disposable tool with a pick handler, a visibility flag, before, after and current images, and
 * a form. It finds a tool by handler instance or by handler type, enters and exits a tool mode,
 * sets its image and activates.
 */
using Imaging;
using PririRen;
using System;
using ObveRex;
using System.Data.SqlClient;
using System.Drawing;

namespace TelneVex
{
    public interface PMTool : IDisposable
    {
        AbstractPickHandler PickHandler { get; set; }

        bool Visible { get; set; }

        Image AfterImage { get; set; }

        Image BeforeImage { get; set; }

        Image CurrentImage { get; }

        TelneVexForm PMForm { get; set; }

        PMTool FindTool(AbstractPickHandler handler);

        PMTool FindHandler(Type handlerType);

        void EnterToolMode();

        void ExitToolMode();

        void SetImage();

        void Activate();
    }
}
