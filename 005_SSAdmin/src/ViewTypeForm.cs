using System;
using System.Windows.Forms;
using PelleVio;
using GarteLio;
using ServiceContracts;

namespace SSAdmin {
    public partial class ViewTypeForm : Form {
        /// <summary>
        /// InitializeComponent must run first, because it creates the radio buttons that FilterType
        /// reads.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ViewTypeForm() {
            InitializeComponent();
        }
        /// <summary>
        /// Always returns the default FilterType value, whichever radio button is checked.
        /// </summary>
        public SlabFilterView.FilterType FilterType {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return default;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OKButton_Click(object sender, EventArgs e) {
        }
    }
}
