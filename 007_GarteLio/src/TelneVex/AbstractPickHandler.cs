using GarviZo;
using FenreLor;
using ValtaVel;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelneVex
{
    public abstract class AbstractPickHandler
    {
        protected bool enabled;

        /// <summary>
        /// The form is held through a WeakReference so a handler never keeps a closed form alive;
        /// once it is collected, PMForm reads null.
        /// </summary>
        private WeakReference formReference = null;
        public TelneVexForm PMForm
        {
            // Returns null both before any form is set and after the form has been collected, so
            // callers must check for null.
            get { return formReference?.Target as TelneVexForm; }
            // Assigning null stores a reference whose Target is null, so PMForm then reads null.
            set { formReference = new WeakReference(value); }
        }

        /// <summary>
        /// One help string per pick step, shown in the same order as the rows of Constraints.
        /// </summary>
        protected abstract string[] HelpSteps { get; }

        public virtual void EnterToolMode(bool softEnter = false) { }
        public virtual void ExitToolMode() { }
        public abstract string CommandName { get; }
        public abstract string CommandNamePublic { get; }
        /// <summary>
        /// Each outer entry is one pick in order; the inner array lists the types accepted for that
        /// pick.
        /// </summary>
        public abstract Type[][] Constraints { get; }
        public abstract bool HandlePick(PickList picker, bool keepSelection = false);

        /// <summary>
        /// What HandlePick returns when the pick is taken and the tool stays in its mode.
        /// </summary>
        protected const bool Continue = true;

        public virtual void CheckForPreselect(PickList pickList)
        { }

        /// <summary>
        /// Scales the pick tolerance for this tool; 1 keeps the base value, and 2 doubles it.
        /// </summary>
        public virtual int PickToleranceMultiplier
        { get { return 1; } }

        public bool Enabled
        { get { return enabled; } }

        /// <summary>
        /// True while this handler is the form's current tool; its menu item then shows the after
        /// image.
        /// </summary>
        public bool IsActive { get; set; }

        public virtual bool AcceptShortcut(Keys key, Keys ModifierKeys)
        {
            return true;
        }

        /// <summary>
        /// A single empty entry rather than an empty array, so code that reads the first help step
        /// always finds an element.
        /// </summary>
        protected static readonly string[] NoHelp = new string[] { String.Empty };

        /// <summary>
        /// RGB 255, 209, 99 is shared by all tools as the highlight color for the active mode.
        /// </summary>
        public static readonly Color modeSelectedColor = Color.FromArgb(255, 209, 99);

        /// <summary>
        /// The key (with modifiers) that activates this handler's tool; the form sets it from the
        /// accelerator settings.
        /// </summary>
        private Keys shortcut = Keys.None;
        public Keys Shortcut { get { return shortcut; } set { shortcut = value; } }

        /// <summary>
        /// One pick that accepts any IDisplayable.
        /// </summary>
        public static readonly Type[][] anything = new Type[][]
        {
            new Type[] { typeof(IDisplayable) }
        };

        public static readonly Type[][] twoAnything = new Type[][]
        {
            new Type[]{typeof(IDisplayable)},
            new Type[]{typeof(IDisplayable)}
        };

        /// <summary>
        /// Zero rows, so no pick is required.
        /// </summary>
        public static readonly Type[][] unconstrained = new Type[][]
        {
        };

        public static readonly Type[][] oneLineConstraint = new Type[][]
        {
            new Type[] { typeof(Line3) }
        };

        public static readonly Type[][] twoLinesConstraints = new Type[][]
        {
            new Type[] { typeof(Line3) },
            new Type[] { typeof(Line3) }
        };

        public static readonly Type[][] threeLinesConstraints = new Type[][]
        {
            new Type[] { typeof(Line3) },
            new Type[] { typeof(Line3) },
            new Type[] { typeof(Line3) }
        };

        public static readonly Type[][] oneEntityConstraints = new Type[][]
        {
            new Type[] { typeof(IEntity) }
        };

        public static readonly Type[][] twoEntitiesConstraints = new Type[][]
        {
            new Type[] { typeof(IEntity) },
            new Type[] { typeof(IEntity) }
        };

        public static readonly Type[][] oneContourConstraints = new Type[][]
        {
            new Type[] { typeof(Contour) }
        };

        public static readonly Type[][] oneEntityOneContourConstraints = new Type[][]
        {
            new Type[] { typeof(IEntity) },
            new Type[] { typeof(Contour) }
        };

        /// <summary>
        /// Also has zero rows, the same as unconstrained.
        /// </summary>
        public static readonly Type[][] closedPoly = new Type[][] { };

        public virtual bool ProcessKey(Keys key, PickList picker, Pick hoverPick)
        {
            return true;
        }

        protected void DoUserTransform(BasicMatrix result)
        {
        }

        public virtual bool MouseMove(PickList picker, D3DView obj, BasicVector deltaVector)
        {
            return true;
        }

        public virtual bool MouseUp(PickList picker, D3DView obj, bool rightMouseButton)
        {
            return true;
        }

        protected bool PickEntry(PickList pickList)
        {
            return true;
        }

        public bool ConstraintsMet(PickList pickList)
        {
            return true;
        }

        public virtual bool CheckPickConstraints(ref Pick pick, int constraintIndex)
        {
            return true;
        }

        protected virtual void Hover(ref Pick pick)
        {

        }

        public virtual void DrawHoverAction(PickList pickList, Pick hoverPick, D3DView obj, ValtaVel.Camera camera, float renderTolerance)
        {

        }
        public virtual void DrawDragAction(PickList pickList, Pick pick, D3DView obj, ValtaVel.Camera camera, float renderTolerance)
        {

        }

        public Pick GetRealPick(PickList pickList, int pickIndex)
        {
            return default;
        }

        public Pick GetNextRealPick(PickList pickList, ref int pickIndex)
        {
            return default;
        }

        public void UpdateHelp(PickList pickList)
        {
        }

        private int GetHelpStep(PickList pickList)
        {
            return 0;
        }

        private bool IsPickComplete(PickList pickList, Type[][] constraints)
        {
            return true;
        }
    }
}
