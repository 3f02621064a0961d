using PririRen;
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
    /// <summary>
    /// Base for the interchangeable pick tools; each subclass supplies its constraints, help steps,
    /// command name and HandlePick.
    /// </summary>
    public abstract class AbstractPickHandler
    {
        protected bool enabled;
        protected IGeometricModel model;

        /// <summary>
        /// Static, so one creation model is shared by every handler of every kind.
        /// </summary>
        public static IGeometricModel creationModel;

        /// <summary>
        /// Pick overlay geometry grouped by colour, so each colour can be drawn as one batch.
        /// </summary>
        private Dictionary<Color, List<BasicLine>> dynamicPickGeometry;
        private Dictionary<Color, List<BasicTriangle>> dynamicPickSurface;
        private Dictionary<Color, List<InputRequest>> dynamicLabels;

        /// <summary>
        /// The pick vectors of the current tool steps, newest last.
        /// </summary>
        protected List<BasicPickVector> pickVectors = new List<BasicPickVector>();

        protected BasicPickVector lastPickVector;
        protected InteractionFlags lastFlags;

        /// <summary>
        /// Readonly and created here, so Parameters never hands out null; SetParameter writes into
        /// this same dictionary.
        /// </summary>
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// One text per help step; GetHelpStepIndex chooses which one GetHelp shows.
        /// </summary>
        abstract protected string[] HelpSteps { get; }
        /// <summary>
        /// A single-element array, so a handler without help still has a valid step 0.
        /// </summary>
        protected static readonly string[] NoHelp = new[] { string.Empty };
        /// <summary>
        /// Three-argument FromArgb reads as red, green, blue with alpha fixed at 255, so this
        /// colour is fully opaque.
        /// </summary>
        public static readonly Color modeSelectedColor = Color.FromArgb(255, 209, 99);

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected AbstractPickHandler(IGeometricModel model) { }

        /// <summary>
        /// For handlers built without a model: they work on the creation model.
        /// </summary>
        protected AbstractPickHandler() : this(creationModel) { }

        public Dictionary<Color, List<InputRequest>> DynamicLabels { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public Dictionary<Color, List<BasicLine>> DynamicPickGeometry { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public Dictionary<Color, List<BasicTriangle>> DynamicPickSurface { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public Dictionary<string, object> Parameters { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetParameter(string name, object value) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void HandlePicksCleared() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void EnterToolMode(bool softEnter = false) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ExitToolMode() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void interaction_PropertyChanged(object sender, PropertyChangedEventArgs e) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void PickVectorChange(BasicPickVector oldPickVector, BasicPickVector newPickVector) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void RightClick() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool CheckForPreselect() { return true; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool AcceptShortcut(Keys key, Keys ModifierKeys) { return true; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool PickEntry() { return true; }

        /// <summary>
        /// Pick is passed by ref, so a handler may adjust the pick while checking it against
        /// constraint number constraintIndex.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool CheckPickConstraints(ref Pick pick, int constraintIndex) { return true; }

        /// <summary>
        /// Takes the pick by ref for the same reason as CheckPickConstraints.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Hover(ref Pick pick) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void DrawHoverAction(Pick hoverPick, D3DView obj, Camera camera, float renderTolerance) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void DrawDragAction(Pick pick, D3DView obj, Camera camera, float renderTolerance) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Pick GetRealPick(int pickIndex) { return default(Pick); }

        /// <summary>
        /// pickIndex is by ref so repeated calls can walk forward through the picks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Pick GetNextRealPick(ref int pickIndex) { return default(Pick); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetHelp() { return null; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetHelpStepIndex() { return 0; }

        protected PickModel pickModel { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }

        protected GeometryModelInteraction Interaction { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }

        /// <summary>
        /// Scales the base pick tolerance per tool; a tool that needs a wider hit area returns a
        /// larger value.
        /// </summary>
        public virtual int PickToleranceMultiplier { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }

        protected PickList picker { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }

        public bool Enabled { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } }

        /// <summary>
        /// Two overloads cover Forms Keys and WPF key events; an override of one does not change
        /// the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ProcessKey(Keys key) { return true; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ProcessKey(System.Windows.Input.KeyEventArgs e) { return true; }

        public abstract bool HandlePick();
        public abstract string CommandName { get; }

        public Keys Shortcut { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(Keys); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool MatchesConstraints(Type[][] constraints) { return true; }

        /// <summary>
        /// Jagged array of allowed types; MatchesConstraints compares the current picks against it.
        /// </summary>
        public abstract Type[][] Constraints { get; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static AbstractPickHandler() { }

        /// <summary>
        /// Filled in the static constructor; the fields given initialisers below are already set
        /// before it runs.
        /// </summary>
        public static readonly Type[][] anything;
        public static readonly Type[][] twoAnything;
        /// <summary>
        /// Zero rows, so no pick is required and none is restricted.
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
        /// Also zero rows, so as declared here it puts no restriction on picks, the same as
        /// unconstrained.
        /// </summary>
        public static readonly Type[][] closedPoly = new Type[0][];
    }
}
