using GarviZo;
using PririRen;
using FenreLor;
using ValtaVel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TelneVex
{
    public abstract class AbstractPickHandler
    {
        /// <summary>
        /// A tool is enabled unless it says otherwise; its menu items follow it (ValidateMenuState).
        /// </summary>
        protected bool enabled = true;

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

        /// <summary>
        /// Entering the tool makes it the active one and shows its first help step.
        /// </summary>
        public virtual void EnterToolMode(bool softEnter = false)
        {
            IsActive = true;
            UpdateHelp(null);
        }
        public virtual void ExitToolMode()
        {
            IsActive = false;
        }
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
        {
            // Picks made before the tool was entered that already meet all its steps are acted on at once.
            if (pickList != null && pickList.Count > 0 && ConstraintsMet(pickList))
                HandlePick(pickList);
        }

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

        /// <summary>
        /// Set while a plug-in's handler runs; the tool lists drop the tools of running plug-ins.
        /// </summary>
        public bool PluginRunning { get; set; }

        public virtual bool AcceptShortcut(Keys key, Keys ModifierKeys)
        {
            return shortcut != Keys.None && (key | ModifierKeys) == shortcut;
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
            new Type[] { typeof(BasicLine) }
        };

        public static readonly Type[][] twoLinesConstraints = new Type[][]
        {
            new Type[] { typeof(BasicLine) },
            new Type[] { typeof(BasicLine) }
        };

        public static readonly Type[][] threeLinesConstraints = new Type[][]
        {
            new Type[] { typeof(BasicLine) },
            new Type[] { typeof(BasicLine) },
            new Type[] { typeof(BasicLine) }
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

        /// <summary>
        /// Escape drops the picks made so far and starts the tool over; other keys are left to the
        /// view.
        /// </summary>
        public virtual bool ProcessKey(Keys key, PickList picker, Pick hoverPick)
        {
            if (key != Keys.Escape || picker == null)
                return false;
            picker.Clear();
            UpdateHelp(picker);
            return true;
        }

        /// <summary>
        /// Applies a transform the user made to each contour picked so far and bakes it in.
        /// </summary>
        protected void DoUserTransform(BasicMatrix result)
        {
            if (result == null || userPicks == null)
                return;
            foreach (Pick pick in userPicks.Picks)
            {
                Contour contour = PickedContour(pick);
                if (contour != null)
                    contour.Transform(result);
            }
        }

        /// <summary>
        /// The picks DoUserTransform acts on: the list PickEntry last took a pick into.
        /// </summary>
        private PickList userPicks;

        /// <summary>
        /// The contour a pick is on: the picked object itself, else the owner of the picked element.
        /// </summary>
        protected static Contour PickedContour(Pick pick)
        {
            return (pick.unknownObject as Contour) ?? (pick.contour as Contour) ?? pick.entity?.ParentContour;
        }

        /// <summary>
        /// The base tool does nothing while the mouse moves or is released, so the view goes on.
        /// </summary>
        public virtual bool MouseMove(PickList picker, D3DView obj, BasicVector deltaVector)
        {
            return false;
        }

        public virtual bool MouseUp(PickList picker, D3DView obj, bool rightMouseButton)
        {
            return false;
        }

        /// <summary>
        /// Takes the newest pick into the tool: it is kept when it meets the constraint of its step,
        /// and dropped from the list otherwise. The help moves to the next step either way.
        /// </summary>
        protected bool PickEntry(PickList pickList)
        {
            userPicks = pickList;
            int index = pickList.Picks.FindAll(IsRealPick).Count - 1;
            Pick pick = pickList.LastPick;
            bool accepted = index >= 0 && IsRealPick(pick) && CheckPickConstraints(ref pick, index);
            if (!accepted && pickList.Count > 0)
                pickList.RejectLastPick();
            UpdateHelp(pickList);
            return accepted;
        }

        /// <summary>
        /// The edge tools' step: once their edges are picked, the part of the first picked edge
        /// is moved by the transform the tool works out from that pick.
        /// </summary>
        protected bool MovePickedPart(PickList pickList, Func<Pick, BasicMatrix> transformOf)
        {
            if (!PickEntry(pickList))
                return Continue;
            if (pickList.LastPick.entity == null)
            {
                // only an edge can be moved
                pickList.RejectLastPick();
                return Continue;
            }
            if (!ConstraintsMet(pickList))
                return Continue;
            Pick moving = GetRealPick(pickList, 0);
            moving.entity.ParentContour.Transform(transformOf(moving));
            pickList.Clear();
            UpdateHelp(pickList);
            return Continue;
        }

        public bool ConstraintsMet(PickList pickList)
        {
            return pickList != null && IsPickComplete(pickList, Constraints);
        }

        /// <summary>
        /// A pick meets a step's constraint when the picked element, object or owner is one of the
        /// step's types; a tool without constraints, or a step past them, takes anything.
        /// </summary>
        public virtual bool CheckPickConstraints(ref Pick pick, int constraintIndex)
        {
            Type[][] constraints = Constraints;
            if (constraints == null || constraintIndex >= constraints.Length)
                return true;
            foreach (Type type in constraints[constraintIndex])
            {
                if (pick.IsForm(type))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The hover sits on the exact point of the element under the pointer.
        /// </summary>
        protected virtual void Hover(ref Pick pick)
        {
            if (pick.entity != null)
                pick.worldPosition = pick.SpecificPick;
        }

        /// <summary>
        /// Draws, in the mode colour, the elements picked so far and the one under the pointer
        /// (a cross where the pointer is over no element).
        /// </summary>
        public virtual void DrawHoverAction(PickList pickList, Pick hoverPick, D3DView obj, ValtaVel.Camera camera, float renderTolerance)
        {
            if (obj == null)
                return;
            obj.SetColor(modeSelectedColor);
            if (pickList != null)
            {
                foreach (Pick pick in pickList.Picks)
                {
                    if (pick.entity != null)
                        obj.Render(pick.entity);
                }
            }
            if (!IsRealPick(hoverPick))
                return;
            Hover(ref hoverPick);
            if (hoverPick.entity != null)
                obj.Render(hoverPick.entity);
            else
                obj.Render(hoverPick.WhereInWorld, renderTolerance, ValtaVel.Styles.PointStyle.Cross);
        }

        /// <summary>
        /// Marks the dragged point where it is now, in the mode colour.
        /// </summary>
        public virtual void DrawDragAction(PickList pickList, Pick pick, D3DView obj, ValtaVel.Camera camera, float renderTolerance)
        {
            if (obj == null || !IsRealPick(pick))
                return;
            obj.SetColor(modeSelectedColor);
            obj.Render(pick.WhereInWorld, renderTolerance, ValtaVel.Styles.PointStyle.Circle);
        }

        /// <summary>
        /// A real pick holds something: an element, an object or an owner (a bare ray does not).
        /// </summary>
        private static bool IsRealPick(Pick pick)
        {
            return pick.Valid || pick.contour != null;
        }

        /// <summary>
        /// The real pick of the given step (the pickIndex-th real pick); BadPick when there is none.
        /// </summary>
        public Pick GetRealPick(PickList pickList, int pickIndex)
        {
            List<Pick> real = pickList.Picks.FindAll(IsRealPick);
            return pickIndex >= 0 && pickIndex < real.Count ? real[pickIndex] : Pick.BadPick;
        }

        /// <summary>
        /// The first real pick at or after pickIndex in the list; pickIndex is left just past it.
        /// </summary>
        public Pick GetNextRealPick(PickList pickList, ref int pickIndex)
        {
            for (; pickIndex < pickList.Count; pickIndex++)
            {
                if (IsRealPick(pickList.Picks[pickIndex]))
                    return pickList.Picks[pickIndex++];
            }
            return Pick.BadPick;
        }

        /// <summary>
        /// Shows the help of the step the picks have reached on the form.
        /// </summary>
        public void UpdateHelp(PickList pickList)
        {
            string[] steps = HelpSteps;
            if (PMForm == null || steps == null || steps.Length == 0)
                return;
            PMForm.SetStatusText(steps[GetHelpStep(pickList)]);
        }

        /// <summary>
        /// One step per real pick made, the last step once all are made.
        /// </summary>
        private int GetHelpStep(PickList pickList)
        {
            int made = pickList == null ? 0 : pickList.Picks.FindAll(IsRealPick).Count;
            return Math.Min(made, HelpSteps.Length - 1);
        }

        /// <summary>
        /// Complete when there is a real pick for each step (each row of the constraints, or each
        /// help step when the tool declares none) and each meets its step's constraint.
        /// </summary>
        private bool IsPickComplete(PickList pickList, Type[][] constraints)
        {
            int steps = constraints != null ? constraints.Length : (HelpSteps ?? NoHelp).Length;
            List<Pick> real = pickList.Picks.FindAll(IsRealPick);
            if (real.Count < steps)
                return false;
            for (int i = 0; i < steps; i++)
            {
                Pick pick = real[i];
                if (!CheckPickConstraints(ref pick, i))
                    return false;
            }
            return true;
        }
    }
}
