/*
 * Turns the selected layouts of a DigitalSignoffModel into one zip archive and uploads it. The
 * submit command runs while the model reports it can submit. It reads each selected layout's
 * model, overview, pictures and slab table from disk into a SignOffZipBuilder, builds the archive,
 * and posts it through SignOffClient with the model's server address, company and password.
 * ProgressChanged is raised once per layout before that layout's files are read. SignOffCompleted
 * is raised once per submit, with either the server's response or a response holding only the
 * failure's message.
 */
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Input;
using CefSharp;
using CommunityToolkit.Mvvm.Input;
using System.Runtime.CompilerServices;

namespace ObtaNor.TelneVex2
{
    public class DigitalSignoffViewModel : BindableBase
    {
        #region Events

        /// <summary>
        /// Raised once per submit. It fires after the await, so it runs on the context Submit
        /// started from.
        /// </summary>
        public event EventHandler<SignOffResponseEventArgs> SignOffCompleted;

        /// <summary>
        /// Carries a 1-based layout position, the number of selected layouts and a text naming the
        /// layout.
        /// </summary>
        public event EventHandler<ProgressEventArgs> ProgressChanged;

        #endregion

        #region Properties

        public DigitalSignoffModel Model { get; }

        public ICommand SubmitCommand
        {
            get; set;
        }

        /// <summary>
        /// The model's password, so the credentials checked there are the ones sent.
        /// </summary>
        public string Password
        {
            get => Model.Password;
            set => Model.Password = value;
        }

        #endregion

        #region Constructor

        public DigitalSignoffViewModel(DigitalSignoffModel model)
        {
            this.Model = model;

            // Without validated credentials or a layout to send there is nothing to submit.
            var submit = new RelayCommand(Submit, () => Model.IsSubmitEnabled);
            this.SubmitCommand = submit;
            // Without this, the bound control would keep the enabled state it first queried.
            // NotifyCanExecuteChanged makes it ask IsSubmitEnabled again whenever that property
            // changes.
            Model.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(DigitalSignoffModel.IsSubmitEnabled))
                    submit.NotifyCanExecuteChanged();
            };
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// async void so it can bind to the command directly. Every exception is caught here, so a
        /// failed build or upload never reaches the dispatcher; SignOffCompleted then carries the
        /// failure's message.
        /// </summary>
        private async void Submit()
        {
            try
            {
                // Process selected layouts
                var layoutsToProcess = Model.layouts.Where(l => l.Selected).ToList();

                // Create zip package
                var builder = new SignOffZipBuilder(Model);

                // With three selected layouts, progress reports 1/3, 2/3 and 3/3, each before that
                // layout's files are added. Zipping and upload report no progress.
                for (int i = 0; i < layoutsToProcess.Count; i++)
                {
                    var layout = layoutsToProcess[i];

                    // Post progress
                    OnProgressChanged(i + 1, layoutsToProcess.Count, $"{layout.layoutDescription}: Slabs and Barcode");
                    AddLayoutFiles(builder, layout);
                }

                // Built only after every layout is added, because Build writes just the entries
                // present at that point.
                byte[] zipData = builder.Build();

                // Upload
                var client = new SignOffClient(Model.ServerUrl, Model.companyID, Password);
                // A non-success status throws from EnsureSuccessStatusCode inside the client. The
                // catch below turns that into a failure response.
                var result = await client.UploadSignOffAsync(zipData);

                SignOffCompleted?.Invoke(this, new SignOffResponseEventArgs(result));
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"Signoff failed: {ex.Message}");
                // The failure response has only message set, so handlers see the exception text in
                // place of a server answer.
                SignOffCompleted?.Invoke(this, new SignOffResponseEventArgs(new SignOffResponse { message = ex.Message }));
            }
        }

        /// <summary>
        /// A layout sends its GLB model, its 2D overview, its slab pictures from its folder and
        /// the CSV of its slabs, under the names the service checks for.
        /// </summary>
        private static void AddLayoutFiles(SignOffZipBuilder builder, DigitalSignoffLayout layout)
        {
            // Any missing GLB or picture file makes ReadAllBytes throw, and Submit's catch reports
            // it. Only the overview picture is checked with File.Exists first and skipped when
            // absent.
            int id = layout.layoutId;
            if (layout.glbFile != null)
                builder.AddGlbFile($"layout_{id}.glb", File.ReadAllBytes(Path.Combine(layout.DiskRoot, layout.glbFile)));
            string overview = Path.Combine(layout.DiskRoot, $"output2d_{id}.png");
            if (File.Exists(overview))
                builder.AddGlbFile(Path.GetFileName(overview), File.ReadAllBytes(overview));
            // Null picture lists count as empty. The builder adds the 2d.png or 3d.png suffix
            // where a name lacks it.
            foreach (string picture in layout.pictures2D ?? new List<string>())
                builder.AddPicture2D(picture, File.ReadAllBytes(Path.Combine(layout.DiskRoot, picture)));
            foreach (string picture in layout.pictures3D ?? new List<string>())
                builder.AddPicture3D(picture, File.ReadAllBytes(Path.Combine(layout.DiskRoot, picture)));

            var slabs = layout.Slabs ?? new List<Dictionary<string, string>>();
            // Columns are every key that appears in any slab, each once, so rows with different
            // keys still line up under one header.
            var columns = slabs.SelectMany(slab => slab.Keys).Distinct().ToList();
            var csv = new StringBuilder();
            csv.Append(string.Join(",", columns.Select(Quote))).Append("\r\n");
            foreach (var slab in slabs)
                csv.Append(string.Join(",", columns.Select(column => Quote(slab.TryGetValue(column, out string value) ? value : null)))).Append("\r\n");
            // Stored through AddGlbFile only to place it under its plain name, slabData{id}.csv,
            // which Validate looks for.
            builder.AddGlbFile($"slabData{id}.csv", Encoding.UTF8.GetBytes(csv.ToString()));
        }

        /// <summary>
        /// Every field is quoted and inner quotes are doubled, so commas and line breaks stay
        /// inside one field. For example, ab"c becomes "ab""c", and null becomes "".
        /// </summary>
        private static string Quote(string field) => "\"" + (field ?? "").Replace("\"", "\"\"") + "\"";

        protected virtual void OnProgressChanged(int current, int total, string description)
        {
            ProgressChanged?.Invoke(this, new ProgressEventArgs(current, total, description));
        }

        #endregion

        #region Event Args Classes

        public class SignOffResponseEventArgs : EventArgs
        {
            private readonly SignOffResponse _response;

            public SignOffResponseEventArgs(SignOffResponse response)
            {
                _response = response;
            }

            public SignOffResponse Response => _response;
        }

        public class ProgressEventArgs : EventArgs
        {
            private readonly int _current;
            private readonly int _total;
            private readonly string _description;

            public ProgressEventArgs(int current, int total, string description)
            {
                _current = current;
                _total = total;
                _description = description;
            }

            public int Current => _current;
            public int Total => _total;
            public string Description => _description;
        }

        #endregion
    }
}
