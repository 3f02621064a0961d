using System.Collections.Generic;
using GarviZo;

namespace RenveNex
{
    public partial class TextBoxUnits
    {
        /// <summary>
        /// The list of values offered for this text box and the one selected, kept in Tag.
        /// </summary>
        private class TextBoxUnitsListBoxBag
        {
            public List<Measurement> ListItems = new List<Measurement>();

            public int SelectedIndex = -1;
        }

        /// <summary>
        /// True when Tag holds the list bag.
        /// </summary>
        private bool ListItemSafe()
        {
            return this.Tag is TextBoxUnitsListBoxBag;
        }

        /// <summary>
        /// Takes the typed text as the value and shows that value formatted again.
        /// </summary>
        private void TextBoxUnits_Update_NonVirtual()
        {
            this.unitsSupport.UpdateValueFromText();
            this.unitsSupport.UpdateTextFromValue();
        }
    }
}
