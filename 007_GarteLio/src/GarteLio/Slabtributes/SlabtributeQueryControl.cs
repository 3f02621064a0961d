using System;
using System.Windows.Forms;

namespace GarteLio.Slabtributes
{
    /// <summary>
    /// Handler SlabtributeQueryControlManager notifies when a query has changed.
    /// </summary>
    public delegate void OnFilterChangedHandler(object sender, EventArgs e);

    /// <summary>
    /// The editor of one slabtribute query, laid out in SlabtributeQueryControlManager's flow panel.
    /// </summary>
    public class SlabtributeQueryControl : UserControl
    {
    }
}
