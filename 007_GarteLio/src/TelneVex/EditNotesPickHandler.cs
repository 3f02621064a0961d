using ClasslibCPP;
using GarviZo;
using FenreLor;
using ValtaVel;
using GarteLio;
using System;
using System.Drawing;

namespace TelneVex
{
    internal class EditNotesPickHandler : AbstractPickHandler
    {
        private static readonly string[] helpSteps;
        private static readonly string[] modifyHelpSteps;
        private bool isAnchored;
        private GartelioNote activeNote;
        private bool isEditing;
        private bool isLabelMoving;
        public override string CommandName => null;
        public override string CommandNamePublic => null;
        protected override string[] HelpSteps => null;
        public override Type[][] Constraints => null;
        public EditNotesPickHandler() { }
        public void ToggleNote(GartelioNote note)
        {
        }
        public GartelioNote Note
        {
            get { return null; }
            set { }
        }
        public override void CheckForPreselect(PickList pickList) { }
        public override void EnterToolMode(bool softEnter = false) { }
        public override void ExitToolMode() { }
        public override bool MouseUp(PickList pickList, D3DView obj, bool rightMouseButton) { return true; }
        public override bool MouseMove(PickList pickList, D3DView obj, BasicVector deltaVector) { return true; }
        public override bool HandlePick(PickList pickList, bool keepSelection = false) { return true; }
        public bool IsEditing() => true;
        public void SetEditing(bool editing) { }
        public override void DrawHoverAction(PickList pickList, Pick hoverPick, D3DView obj, Camera camera, float renderTolerance) { }
        private GartelioNote FindNote(PickList pickList, Pick pick)
        {
            return null;
        }
        static EditNotesPickHandler() {
            // Three steps in order: anchor the note, anchor its label, then type the text.
            helpSteps = new string[3] {
                ObtaNor.TelneVex.Properties.Resources.Click_to_anchor_a_note,
                ObtaNor.TelneVex.Properties.Resources.Click_to_anchor_the_label,
                ObtaNor.TelneVex.Properties.Resources.Type_your_note
            };
            // A single step used for changing an existing note. This text is not read from
            // resources.
            modifyHelpSteps = new string[1] {"Click (or ctrl-drag) to modify the note"
            };
        }
        public class NotesButton : PMAnimatedToolstripButton
        {
            private static readonly string menuTooltip;
            public NotesButton() { }
            public override Image AfterImage
            {
                get { return null; }
                set { }
            }
            public override Image BeforeImage
            {
                get { return null; }
                set { }
            }
            public override void Activate()
            {
            }
            static NotesButton() {
                menuTooltip = "";
            }
        }
        public class NotesMenuItem : PMToolStripMenuItem
        {
            private static readonly string menuText;
            private static readonly string menuTooltip;
            private static Image beforeImage;
            private static Image afterImage;
            public override Image BeforeImage
            {
                get { return null; }
                set { }
            }
            public override Image AfterImage
            {
                get { return null; }
                set { }
            }
            public override void Activate()
            {
            }
            /// <summary>
            /// The menu text and both images are read from resources once per type, before first
            /// use.
            /// </summary>
            static NotesMenuItem() {
                menuText = ObtaNor.TelneVex.Properties.Resources.Add_note;
                menuTooltip = "";
                beforeImage = ObtaNor.TelneVex.Properties.Resources.NotesModeBefore28;
                afterImage = ObtaNor.TelneVex.Properties.Resources.NotesModeAfter28;
            }
        }
    }
}
