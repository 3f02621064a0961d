using System;
using System.Collections.Generic;
using FENDETOSecurity;
using Gallevan;
using TelneVex;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The pick handlers the layout editor form registers, opened behind the refused dongle.
    /// </summary>
    public class LayoutEditorHandlerStepsTests : IDisposable
    {
        readonly MainForm mainForm;
        readonly TelneVexForm form;

        public LayoutEditorHandlerStepsTests()
        {
            MainForm.Hasp = new Security();
            mainForm = new MainForm();
            mainForm.OpenProduct(new TelneVexCreator());
            form = Assert.IsType<TelneVexForm>(mainForm.ProductControl);
        }

        public void Dispose()
        {
            mainForm.Dispose();
        }

        [Fact]
        public void EveryHandlerTheFormRegistersNamesItsCommandAndItsPickSteps()
        {
            Assert.NotEmpty(form.PickHandlers);
            var unnamed = new List<string>();
            foreach (AbstractPickHandler handler in form.PickHandlers)
            {
                if (string.IsNullOrEmpty(handler.CommandName) || handler.Constraints == null)
                    unnamed.Add(handler.GetType().FullName);
            }
            Assert.Empty(unnamed);
        }
    }
}
