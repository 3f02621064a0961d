using System.Windows.Forms;

namespace RenveNex
{
    /// <summary>
    /// Grid column whose cells hold measurements entered with units.
    /// </summary>
    public class TextBoxUnitsColumn : DataGridViewColumn
    {
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
    }
}
