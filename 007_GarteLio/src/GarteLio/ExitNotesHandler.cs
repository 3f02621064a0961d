using System;

namespace GarteLio
{
    /// <summary>
    /// Handler of NotesControl.ExitNotes, raised when the user leaves note editing.
    /// </summary>
    public delegate void ExitNotesHandler(object sender, EventArgs e);
}
