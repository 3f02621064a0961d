/*
 * Dialog that lets the user type slab barcodes and returns the resolved slab IDs through Slabs.
 * Each text change restarts a 400 ms timer, so LoadSlabByIDModel.LoadFromText runs once after
 * typing pauses rather than on every keystroke.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using GarteLio.GallevanDatabase;

namespace GarteLio
{
    public partial class LoadSlabByIDWindow : Window
    {
        private LoadSlabByIDModel model;
        private DispatcherTimer timerDelay;

        public LoadSlabByIDWindow(GallevanDBDataContext database, Dispatcher dispatcher = null)
        {
            InitializeComponent();
            this.model = new LoadSlabByIDModel(database, dispatcher);
            this.timerDelay = new DispatcherTimer();
            this.timerDelay.Interval = TimeSpan.FromMilliseconds(400);
            this.timerDelay.Tick += TimerDelay_Tick;
        }

        /// <summary>
        /// Reflects the model's list as of the last completed lookup.
        /// </summary>
        public List<Guid> Slabs
        {
            get
            {
                return (this.model.Slabs.Select(slab => slab.SlabID).ToList());
            }
        }

        private void TimerDelay_Tick(object sender, EventArgs e)
        {
            this.timerDelay.Stop();
            this.model.LoadFromText(this.ids.Text);
        }

        private void ids_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Stop followed by Start restarts the countdown, so each keystroke pushes the lookup
            // another 400 ms out.
            this.timerDelay.Stop();
            this.timerDelay.Start();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // An enabled timer means a lookup is still pending, so it runs now to keep Slabs in
            // step with the final text before the dialog returns true.
            if (this.timerDelay.IsEnabled)
            {
                this.timerDelay.Stop();
                this.model.LoadFromText(this.ids.Text);
            }
            this.DialogResult = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
