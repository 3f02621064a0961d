/*
 * Base for interactive tools that collect a sequence of picks from a geometric model and draw
 * feedback for them. A handler reaches the model's pick list and its GeometryModelInteraction
 * through the model. After EnterToolMode it listens to that interaction: a pick-ray change is kept
 * as the last ray, and a Selection flag turns that ray into the next named step, which is handed
 * to the subclass's HandlePick. Subclasses fill three colour-keyed batches of lines, triangles and
 * labels that GraphicsViewModel draws, and Constraints says, slot by slot, which element types the
 * picks must be.
 */
using PririRen;
using GarviZo;
using FenreLor;
using ValtaVel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Input;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MeldaRen
{
    public abstract class AbstractPickHandler
    {
        protected bool enabled;
        /// <summary>
        /// pickModel, Interaction and picker are all read through this on each access, so when it
        /// or its PickModel is null those are null too.
        /// </summary>
        protected IGeometricModel model;

        /// <summary>
        /// Read only when a handler is built with the parameterless constructor; setting it later
        /// does not change handlers already built.
        /// </summary>
        public static IGeometricModel creationModel;

        /// <summary>
        /// These three per-colour batches are read by GraphicsViewModel.RebuildDynamicContent,
        /// where each key becomes one colour entry followed by its list.
        /// </summary>
        private Dictionary<Color, List<BasicLine>> dynamicPickGeometry;
        private Dictionary<Color, List<BasicTriangle>> dynamicPickSurface;
        private Dictionary<Color, List<InputRequest>> dynamicLabels;

        /// <summary>
        /// The pick vectors of the current tool steps, newest last.
        /// </summary>
        protected List<BasicPickVector> pickVectors = new List<BasicPickVector>();

        /// <summary>
        /// The newest ray from the interaction, updated before PickVectorChange runs; PickEntry
        /// copies it into a step when a selection arrives.
        /// </summary>
        protected BasicPickVector lastPickVector;
        protected InteractionFlags lastFlags;

        /// <summary>
        /// Tool settings by name, exposed read-only through Parameters and written by SetParameter.
        /// </summary>
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// One help text per step; it needs at least one entry, because GetHelp uses index 0 even
        /// for an empty array.
        /// </summary>
        abstract protected string[] HelpSteps { get; }
        /// <summary>
        /// Used when HelpSteps is null, so GetHelp still has an entry at index 0 and returns an
        /// empty text.
        /// </summary>
        protected static readonly string[] NoHelp = new[] { string.Empty };
        public static readonly Color modeSelectedColor = Color.FromArgb(255, 209, 99);

        /// <summary>
        /// The batch dictionaries start empty here and change only through the property setters;
        /// HandlePicksCleared clears whatever is set, so setting one to null makes that call throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected AbstractPickHandler(IGeometricModel model)
        {
            this.model = model;
            dynamicPickGeometry = new Dictionary<Color, List<BasicLine>>();
            dynamicPickSurface = new Dictionary<Color, List<BasicTriangle>>();
            dynamicLabels = new Dictionary<Color, List<InputRequest>>();
        }

        /// <summary>
        /// For handlers built without a model: they work on the creation model.
        /// </summary>
        protected AbstractPickHandler() : this(creationModel) { }

        public Dictionary<Color, List<InputRequest>> DynamicLabels { [MethodImpl(MethodImplOptions.NoInlining)] get { return dynamicLabels; } [MethodImpl(MethodImplOptions.NoInlining)] set { dynamicLabels = value; } }
        public Dictionary<Color, List<BasicLine>> DynamicPickGeometry { [MethodImpl(MethodImplOptions.NoInlining)] get { return dynamicPickGeometry; } [MethodImpl(MethodImplOptions.NoInlining)] set { dynamicPickGeometry = value; } }
        public Dictionary<Color, List<BasicTriangle>> DynamicPickSurface { [MethodImpl(MethodImplOptions.NoInlining)] get { return dynamicPickSurface; } [MethodImpl(MethodImplOptions.NoInlining)] set { dynamicPickSurface = value; } }
        public Dictionary<string, object> Parameters { [MethodImpl(MethodImplOptions.NoInlining)] get { return parameters; } }

        /// <summary>
        /// Indexer assignment: a second call with the same name overwrites the first value instead
        /// of adding an entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetParameter(string name, object value) { parameters[name] = value; }

        /// <summary>
        /// Drops the steps picked so far and what the tool draws for them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void HandlePicksCleared()
        {
            pickVectors.Clear();
            // picker is the model's own pick list, so this also empties the picks that
            // CheckForPreselect and GetRealPick read.
            picker?.Clear();
            dynamicPickGeometry.Clear();
            dynamicPickSurface.Clear();
            dynamicLabels.Clear();
        }

        /// <summary>
        /// The tool starts following the model's interaction; a soft enter keeps the steps made.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void EnterToolMode(bool softEnter = false)
        {
            // A hard enter starts the tool with no steps; a soft enter keeps pickVectors and the
            // batches as they are.
            if (!softEnter)
                HandlePicksCleared();
            if (Interaction != null)
            {
                // Removing before adding keeps a single subscription when the tool is entered
                // again without leaving, so one event is not handled twice.
                Interaction.PropertyChanged -= interaction_PropertyChanged;
                Interaction.PropertyChanged += interaction_PropertyChanged;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ExitToolMode()
        {
            // Afterwards the tool no longer reacts to rays or clicks, and its steps and feedback
            // are dropped as on a hard enter.
            if (Interaction != null)
                Interaction.PropertyChanged -= interaction_PropertyChanged;
            HandlePicksCleared();
        }

        /// <summary>
        /// A new pick ray from the view is passed on as a pick-vector change; the flags are kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void interaction_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Flags and PickVector changes arrive as separate events; a change naming neither
            // property, or a null name, does nothing here.
            if (e.PropertyName == nameof(GeometryModelInteraction.Flags))
            {
                // a click (a selection) on the view enters the pick ray as the next step
                lastFlags = Interaction.Flags;
                // The step uses lastPickVector as set by the last PickVector event, so the ray
                // must reach the interaction before the click flag does; Selection may be combined
                // with other bits.
                if ((lastFlags & InteractionFlags.Selection) != 0)
                    PickEntry();
            }
            // Flags events end here as well, since their name is not PickVector.
            if (e.PropertyName != nameof(GeometryModelInteraction.PickVector))
                return;
            // The previous ray is kept so PickVectorChange gets both; on the first change old is
            // the field's default value.
            BasicPickVector old = lastPickVector;
            lastPickVector = Interaction.PickVector;
            PickVectorChange(old, lastPickVector);
        }

        /// <summary>
        /// Hook for tools that follow the pointer between clicks; the base does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void PickVectorChange(BasicPickVector oldPickVector, BasicPickVector newPickVector) { }

        /// <summary>
        /// A right click drops every step, the same as Escape.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void RightClick() { HandlePicksCleared(); }

        /// <summary>
        /// Whether the picks already made meet every step of the tool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool CheckForPreselect() { return picker != null && picker.Count > 0 && MatchesConstraints(Constraints); }

        /// <summary>
        /// Key and modifiers are OR-ed into one combination, e.g. Keys.D with Control gives
        /// Keys.Control | Keys.D; since Shortcut returns Keys.None here, this base version returns
        /// false for every key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool AcceptShortcut(Keys key, Keys ModifierKeys) { return Shortcut != Keys.None && (key | ModifierKeys) == Shortcut; }

        /// <summary>
        /// Takes the last pick ray as the next step (BASE, then PICK0, PICK1, ...) and lets the tool
        /// act on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool PickEntry()
        {
            // An invalid ray adds no step and HandlePick is not called.
            if (!lastPickVector.isValid)
                return false;
            // The step is a new vector built from the ray's two points, so later updates to
            // lastPickVector leave it as it is.
            BasicPickVector step = new BasicPickVector(lastPickVector.startingPoint, lastPickVector.endPoint);
            // Names follow the count before adding: 0 steps gives BASE, 1 gives PICK0, 3 gives
            // PICK2.
            step.StepName = pickVectors.Count == 0 ? "BASE" : "PICK" + (pickVectors.Count - 1);
            pickVectors.Add(step);
            // The step stays in pickVectors whatever HandlePick returns.
            return HandlePick();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool CheckPickConstraints(ref Pick pick, int constraintIndex)
        {
            Type[][] constraints = Constraints;
            // No table, or an index past the last slot, leaves that pick free: index 2 against
            // oneLineConstraint passes.
            if (constraints == null || constraintIndex >= constraints.Length)
                return true;
            // A pick passes if it matches any one type of its slot.
            foreach (Type type in constraints[constraintIndex])
            {
                if (pick.IsForm(type))
                    return true;
            }
            // Also reached when the slot is an empty type array, so such a slot accepts nothing.
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Hover(ref Pick pick)
        {
            // the hover sits on the exact point of the element under the pointer
            if (pick.entity != null)
                pick.worldPosition = pick.SpecificPick;
        }

        /// <summary>
        /// Draws the element under the pointer in the mode colour, or a cross where the pointer is
        /// over no element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void DrawHoverAction(Pick hoverPick, D3DView obj, Camera camera, float renderTolerance)
        {
            // An invalid pick draws nothing at all, not even the cross.
            if (obj == null || !hoverPick.Valid)
                return;
            // Runs before colour and drawing, so an overriding Hover can change what is drawn.
            Hover(ref hoverPick);
            obj.SetColor(modeSelectedColor);
            if (hoverPick.entity != null)
                obj.Render(hoverPick.entity);
            else
                obj.Render(hoverPick.WhereInWorld, renderTolerance, ValtaVel.Styles.PointStyle.Cross);
        }

        /// <summary>
        /// Marks the dragged point where it is now, in the mode colour.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void DrawDragAction(Pick pick, D3DView obj, Camera camera, float renderTolerance)
        {
            // As with hover, a missing view or an invalid pick draws nothing.
            if (obj == null || !pick.Valid)
                return;
            obj.SetColor(modeSelectedColor);
            obj.Render(pick.WhereInWorld, renderTolerance, ValtaVel.Styles.PointStyle.Circle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Pick GetRealPick(int pickIndex)
        {
            // Invalid picks are filtered out first, so the index counts valid picks only: for [A,
            // invalid, B], index 1 gives B.
            List<Pick> real = picker == null ? new List<Pick>() : picker.Picks.FindAll(pick => pick.Valid);
            // A negative index, an index past the valid picks, or a missing pick list gives
            // Pick.BadPick.
            return pickIndex >= 0 && pickIndex < real.Count ? real[pickIndex] : Pick.BadPick;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Pick GetNextRealPick(ref int pickIndex)
        {
            // pickIndex indexes the full list, invalid entries included, and is advanced past
            // them.
            for (; picker != null && pickIndex < picker.Count; pickIndex++)
            {
                // The post-increment leaves pickIndex one past the returned pick, so repeated
                // calls walk the valid picks: for [invalid, A, B] from 0 they give A (index 2), B
                // (3), then BadPick with the index left at 3.
                if (picker.Picks[pickIndex].Valid)
                    return picker.Picks[pickIndex++];
            }
            return Pick.BadPick;
        }

        /// <summary>
        /// Where a step's pick ray meets the drawing plane (z = 0); the ray's start when it runs
        /// along the plane.
        /// </summary>
        protected static BasicPoint StepPoint(BasicPickVector step)
        {
            BasicVector direction = step.Direction;
            // A direction with almost no z part runs along the plane and never meets it, so the
            // start point is returned.
            if (Math.Abs(direction.z) < 1e-12)
                return step.startingPoint;
            // t = -z0/dz solves z0 + t·dz = 0: a start at z 10 with direction z -2 gives t 5. t is
            // not limited to positive values, so a plane behind the start is met too.
            return step.startingPoint + direction * (-step.startingPoint.z / direction.z);
        }

        /// <summary>
        /// With three help steps, 0 picks show entry 0, 1 pick shows entry 1, and 2 or more show
        /// entry 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetHelp() { return (HelpSteps ?? NoHelp)[GetHelpStepIndex()]; }

        /// <summary>
        /// One step per pick made, the last step once all are made.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetHelpStepIndex() { return Math.Max(0, Math.Min(pickVectors.Count, (HelpSteps ?? NoHelp).Length - 1)); }

        /// <summary>
        /// Null when model or its PickModel is null, e.g. for a handler built while creationModel
        /// was unset.
        /// </summary>
        protected PickModel pickModel { [MethodImpl(MethodImplOptions.NoInlining)] get { return model?.PickModel; } }

        protected GeometryModelInteraction Interaction { [MethodImpl(MethodImplOptions.NoInlining)] get { return pickModel?.Interaction; } }

        /// <summary>
        /// Virtual, so a tool can return another factor; the base returns 1.
        /// </summary>
        public virtual int PickToleranceMultiplier { [MethodImpl(MethodImplOptions.NoInlining)] get { return 1; } }

        protected PickList picker { [MethodImpl(MethodImplOptions.NoInlining)] get { return pickModel?.Picks; } }

        public bool Enabled { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ProcessKey(Keys key)
        {
            // Escape drops the steps made; other keys are left to the view
            if (key != Keys.Escape)
                return false;
            // Escape is reported as handled, so GraphicsView.KeyCommand does not pass it on to the
            // base view.
            HandlePicksCleared();
            return true;
        }

        /// <summary>
        /// Only the WPF Escape key is mapped to the Windows Forms overload; any other key returns
        /// false without that call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ProcessKey(System.Windows.Input.KeyEventArgs e) { return e.Key == Key.Escape && ProcessKey(Keys.Escape); }

        /// <summary>
        /// Called by PickEntry after each step is added; its result becomes PickEntry's result.
        /// </summary>
        public abstract bool HandlePick();
        public abstract string CommandName { get; }

        /// <summary>
        /// default(Keys) is Keys.None, so AcceptShortcut never matches in the base.
        /// </summary>
        public Keys Shortcut { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(Keys); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool MatchesConstraints(Type[][] constraints)
        {
            // No table accepts any picks, even none; CheckForPreselect still requires at least one
            // pick first.
            if (constraints == null)
                return true;
            // picker is used without a check; CheckForPreselect calls this only after confirming
            // it is set.
            List<Pick> real = picker.Picks.FindAll(pick => pick.Valid);
            // Picks beyond the slots are ignored, but fewer valid picks than slots fail, e.g. one
            // line against twoLinesConstraints.
            if (real.Count < constraints.Length)
                return false;
            // The i-th valid pick is checked against slot i, so order matters:
            // oneEntityOneContourConstraints wants the entity first and the contour second.
            for (int i = 0; i < constraints.Length; i++)
            {
                Pick pick = real[i];
                if (!CheckPickConstraints(ref pick, i))
                    return false;
            }
            return true;
        }

        public abstract Type[][] Constraints { get; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static AbstractPickHandler()
        {
            // Each table holds one type array per pick, in pick order; the empty tables
            // unconstrained and closedPoly come from their own initializers, which run before this
            // body.
            anything = new Type[][] { new Type[] { typeof(IDisplayable) } };
            twoAnything = new Type[][] { new Type[] { typeof(IDisplayable) }, new Type[] { typeof(IDisplayable) } };
            oneLineConstraint = new Type[][] { new Type[] { typeof(BasicLine) } };
            twoLinesConstraints = new Type[][] { new Type[] { typeof(BasicLine) }, new Type[] { typeof(BasicLine) } };
            threeLinesConstraints = new Type[][] { new Type[] { typeof(BasicLine) }, new Type[] { typeof(BasicLine) }, new Type[] { typeof(BasicLine) } };
            oneEntityConstraints = new Type[][] { new Type[] { typeof(IEntity) } };
            twoEntitiesConstraints = new Type[][] { new Type[] { typeof(IEntity) }, new Type[] { typeof(IEntity) } };
            oneContourConstraints = new Type[][] { new Type[] { typeof(Contour) } };
            oneEntityOneContourConstraints = new Type[][] { new Type[] { typeof(IEntity) }, new Type[] { typeof(Contour) } };
        }

        public static readonly Type[][] anything;
        public static readonly Type[][] twoAnything;
        /// <summary>
        /// An empty table: MatchesConstraints accepts any number of picks, and CheckPickConstraints
        /// passes any index.
        /// </summary>
        public static readonly Type[][] unconstrained = new Type[0][];
        public static readonly Type[][] oneLineConstraint;
        public static readonly Type[][] twoLinesConstraints;
        public static readonly Type[][] threeLinesConstraints;
        public static readonly Type[][] oneEntityConstraints;
        public static readonly Type[][] twoEntitiesConstraints;
        public static readonly Type[][] oneContourConstraints;
        public static readonly Type[][] oneEntityOneContourConstraints;
        /// <summary>
        /// Empty like unconstrained, so it behaves the same in the checks here.
        /// </summary>
        public static readonly Type[][] closedPoly = new Type[0][];
    }
}
