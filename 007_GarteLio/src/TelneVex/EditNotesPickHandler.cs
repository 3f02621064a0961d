using ClasslibCPP;
using GarviZo;
using FenreLor;
using ValtaVel;
using GarteLio;
using System;
using System.Drawing;
using System.Windows.Forms;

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
        /// <summary>
        /// The contour the note in progress is anchored on; it takes the note once the text is in.
        /// </summary>
        private NestContour noteOwner;
        private bool addingNote;
        public override string CommandName => ObtaNor.TelneVex.Properties.Resources.Add_note;
        public override string CommandNamePublic => CommandName;
        /// <summary>
        /// A note picked to change shows the modify step; a new note walks through the three steps.
        /// </summary>
        protected override string[] HelpSteps => activeNote != null && !addingNote ? modifyHelpSteps : helpSteps;
        /// <summary>
        /// The picks are read one by one in HandlePick, so no step is typed in advance.
        /// </summary>
        public override Type[][] Constraints => unconstrained;
        public EditNotesPickHandler() { }
        /// <summary>
        /// Picking the note being edited again finishes it; another note becomes the one edited
        /// (a placed note, which stays a real note, saved with the layout).
        /// </summary>
        public void ToggleNote(GartelioNote note)
        {
            if (activeNote == note && isEditing)
            {
                SetEditing(false);
                activeNote = null;
                return;
            }
            SetEditing(false);
            activeNote = note;
            isAnchored = true;
            isEditing = true;
        }
        public GartelioNote Note
        {
            get { return activeNote; }
            set { activeNote = value; }
        }
        /// <summary>
        /// A note already picked when the tool starts becomes the one edited.
        /// </summary>
        public override void CheckForPreselect(PickList pickList)
        {
            if (pickList == null || pickList.Count == 0)
                return;
            GartelioNote note = FindNote(pickList, pickList.FirstPick);
            if (note != null)
                ToggleNote(note);
        }
        public override void EnterToolMode(bool softEnter = false)
        {
            activeNote = null;
            noteOwner = null;
            addingNote = false;
            isEditing = false;
            isAnchored = false;
            isLabelMoving = false;
            base.EnterToolMode(softEnter);
        }
        public override void ExitToolMode()
        {
            SetEditing(false);
            activeNote = null;
            noteOwner = null;
            addingNote = false;
            base.ExitToolMode();
        }
        public override bool MouseUp(PickList pickList, D3DView obj, bool rightMouseButton)
        {
            bool moved = isLabelMoving;
            isLabelMoving = false;
            return moved;
        }
        /// <summary>
        /// A ctrl-drag moves the picked anchor of the note with the mouse.
        /// </summary>
        public override bool MouseMove(PickList pickList, D3DView obj, BasicVector deltaVector)
        {
            if (!isLabelMoving || activeNote == null)
                return false;
            activeNote.MovePickedAnchor(deltaVector);
            return true;
        }
        /// <summary>
        /// The first click on a contour anchors a new note there, the second places its label;
        /// then the text is typed (ProcessKey). A click on an existing note picks it to change, and
        /// with ctrl held starts dragging its picked anchor.
        /// </summary>
        public override bool HandlePick(PickList pickList, bool keepSelection = false)
        {
            Pick pick = pickList.LastPick;
            if (!addingNote)
            {
                GartelioNote picked = FindNote(pickList, pick);
                if (picked != null)
                {
                    if (picked != activeNote || !isEditing)
                        ToggleNote(picked);
                    isLabelMoving = keepSelection;
                    UpdateHelp(pickList);
                    return Continue;
                }
                if (PickedContour(pick) == null)
                {
                    pickList.RejectLastPick();
                    return Continue;
                }
                SetEditing(false);
                noteOwner = PickedContour(pick) as NestContour;
                activeNote = new GartelioNote { LeaderAnchor = pick.WhereInWorld, TextAnchor = pick.WhereInWorld, Text = string.Empty };
                addingNote = true;
                isAnchored = false;
                SetEditing(true);
            }
            else if (!isAnchored)
            {
                activeNote.TextAnchor = pick.WhereInWorld;
                isAnchored = true;
            }
            UpdateHelp(pickList);
            return Continue;
        }
        /// <summary>
        /// Once the label is placed, keys type the note: Enter finishes it (a new note goes to the
        /// contour it is anchored on), Back removes the last letter.
        /// </summary>
        public override bool ProcessKey(Keys key, PickList picker, Pick hoverPick)
        {
            if (activeNote == null || !isAnchored || !isEditing)
                return base.ProcessKey(key, picker, hoverPick);
            string text = activeNote.Text ?? string.Empty;
            if (key == Keys.Enter)
            {
                if (addingNote)
                    noteOwner?.AddNote(activeNote);
                SetEditing(false);
                activeNote = null;
                noteOwner = null;
                addingNote = false;
                isAnchored = false;
                picker?.Clear();
                UpdateHelp(picker);
            }
            else if (key == Keys.Back)
                activeNote.Text = text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
            else if (key == Keys.Space)
                activeNote.Text = text + " ";
            else if (key >= Keys.D0 && key <= Keys.D9)
                activeNote.Text = text + (char)('0' + (key - Keys.D0));
            else if (key >= Keys.A && key <= Keys.Z)
            {
                char letter = (char)('a' + (key - Keys.A));
                activeNote.Text = text + ((Control.ModifierKeys & Keys.Shift) != 0 ? char.ToUpper(letter) : letter);
            }
            else
                return base.ProcessKey(key, picker, hoverPick);
            return true;
        }
        public bool IsEditing() => isEditing;
        public void SetEditing(bool editing)
        {
            isEditing = editing;
            if (activeNote != null)
                activeNote.Editing = editing;
        }
        /// <summary>
        /// The note the pick is on: the picked note itself, else of the notes of the contours on the
        /// picked contour's slab (a label stands off its part), the one nearest the pick.
        /// </summary>
        private GartelioNote FindNote(PickList pickList, Pick pick)
        {
            if (pick.unknownObject is GartelioNote note)
                return note;
            if (!(PickedContour(pick) is NestContour picked))
                return null;
            GartelioNote nearest = null;
            double nearestDistance = double.MaxValue;
            foreach (NestContour contour in picked.Owner?.ContourList ?? new System.Collections.Generic.List<NestContour> { picked })
            {
                GartelioNote near = contour.PickNote(pick.pickVector, out double distance);
                if (near != null && distance < nearestDistance)
                {
                    nearest = near;
                    nearestDistance = distance;
                }
            }
            return nearest;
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
            private static Image beforeImage = ObtaNor.TelneVex.Properties.Resources.NotesModeBefore28;
            private static Image afterImage = ObtaNor.TelneVex.Properties.Resources.NotesModeAfter28;
            private static readonly string menuTooltip;
            public NotesButton() { }
            public override Image AfterImage
            {
                get { return afterImage; }
                set { afterImage = value; }
            }
            public override Image BeforeImage
            {
                get { return beforeImage; }
                set { beforeImage = value; }
            }
            public override void Activate()
            {
                base.Activate();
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
                get { return beforeImage; }
                set { beforeImage = value; }
            }
            public override Image AfterImage
            {
                get { return afterImage; }
                set { afterImage = value; }
            }
            public override void Activate()
            {
                base.Activate();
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
