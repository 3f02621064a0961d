/*
 * A DataGridView column whose cells are TextBoxUnitsCell. The constructor supplies one as the
 * template. The CellTemplate setter accepts null or a TextBoxUnitsCell and throws
 * InvalidCastException for any other cell type.
 */
using System.Windows.Forms;

namespace RenveNex
{
    public class TextBoxUnitsColumn : DataGridViewColumn
    {
        public TextBoxUnitsColumn() : base(new TextBoxUnitsCell())
        {
        }

        /// <summary>
        /// Only a units cell can be the template.
        /// </summary>
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                if (value != null && !(value is TextBoxUnitsCell))
                    throw new System.InvalidCastException("The template must be a TextBoxUnitsCell.");
                base.CellTemplate = value;
            }
        }
    }
}
