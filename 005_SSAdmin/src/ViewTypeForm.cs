/*
 * Dialog whose three radio buttons choose a slab view's filter type; OK closes it with
 * DialogResult.OK, after which the caller reads FilterType.
 */
using System;
using System.Windows.Forms;
using PelleVio;
using GarteLio;
using ServiceContracts;

namespace SSAdmin {
    public partial class ViewTypeForm : Form {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ViewTypeForm() {
            InitializeComponent();
        }
        /// <summary>
        /// The checked radio button's type: Gallevan views manage slabs, public views show the
        /// inventory, system views are internal.
        /// </summary>
        public SlabFilterView.FilterType FilterType {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Public gives Inventory, System gives Internal; anything else, including no
                // button checked, gives SlabManagement.
                if (publicRadioButton.Checked) {
                    return SlabFilterView.FilterType.Inventory;
                }
                if (systemRadioButton.Checked) {
                    return SlabFilterView.FilterType.Internal;
                }
                return SlabFilterView.FilterType.SlabManagement;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OKButton_Click(object sender, EventArgs e) {
            // Setting DialogResult makes ShowDialog return OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
