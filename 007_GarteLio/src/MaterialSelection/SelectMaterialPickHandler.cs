/*
 * Picks a material and keeps the geometry behind it. Initialize must run first: it sets the
 * starting Geometry and creates the test helper. Each HandlePick marks the tool active, waits
 * until a pick meets the single IMaterial constraint, then takes the first real pick's geometry
 * and clears the list. Escape is the only shortcut the tool accepts. Mouse moves and mouse
 * releases are declined, and leaving the tool mode clears the active flag.
 */
#region

using System;
using System.Windows.Forms;
using PririRen;
using GarviZo;
using FenreLor;
using ValtaVel;
using PelleVio;
using TelneVex;

#endregion

namespace MaterialSelection
{
    /// <inheritdoc />
    internal class SelectMaterialPickHandler : AbstractPickHandler
    {
        /// <summary>
        /// Created in Initialize and named after the handler's full type name.
        /// </summary>
        private ModelViewTestHelper _testHelper;

        private IInteractiveGeometry _geometry;

        /// <summary>
        /// Set to true on every HandlePick call, including calls that return early, and set back to
        /// false only by ExitToolMode.
        /// </summary>
        private bool _isActive;

        #region Constructors and Destructors
        public SelectMaterialPickHandler()
        {
        }
        #endregion

        #region Public Properties
        /// <inheritdoc />
        public override string CommandName
          => GetType().FullName;

        /// <inheritdoc />
        public override string CommandNamePublic
          => "Select Material";

        /// <inheritdoc />
        protected override string[] HelpSteps
          => new string[] {"Select material" };

        /// <inheritdoc />
        public override Type[][] Constraints
            => new[]
            {
                new[]
                {
                    typeof (IMaterial),
                }
            };

        /// <summary>
        /// Only Initialize and HandlePick can change this, through the private setter.
        /// </summary>
        public IInteractiveGeometry Geometry
        {
            get { return _geometry; }
            private set { _geometry = value; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Calling this again replaces both the geometry and the test helper.
        /// </summary>
        public void Initialize(IInteractiveGeometry geometry, D3DView view)
        {
            Geometry = geometry;
            _testHelper = new ModelViewTestHelper(GetType().FullName);
        }

        #endregion

        #region Pick Handler Methods

        /// <inheritdoc />
        public override bool AcceptShortcut(Keys key, Keys modifiers)
        {
            // For example, Escape returns true and any other key, with or without modifiers,
            // returns false.
            if (key != Keys.Escape)
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override void DrawHoverAction(
          PickList pickList,
          Pick pick,
          D3DView view,
          Camera camera,
          float scale)
        {
            // the part under the pointer is drawn as the one whose material would be picked
            base.DrawHoverAction(pickList, pick, view, camera, scale);
        }

        /// <inheritdoc />
        public override bool MouseMove(
          PickList pickList,
          D3DView view,
          BasicVector location)
        {
            // the tool changes nothing while the mouse moves; the view goes on
            return false;
        }

        /// <inheritdoc />
        public override bool MouseUp(PickList pickList, D3DView view, bool option)
        {
            // Returning false declines the release, so the tool acts only through HandlePick.
            return false;
        }

        /// <inheritdoc />
        public override void ExitToolMode()
        {
            // The flag is cleared before the base exit logic runs.
            _isActive = false;
            base.ExitToolMode();
        }

        /// <summary>
        /// The picked material becomes the geometry the tool holds.
        /// </summary>
        public override bool HandlePick(PickList pickList, bool option = false)
        {
            // Marked active before the checks, so an incomplete pick still counts as activity.
            _isActive = true;
            if (!PickEntry(pickList) || !ConstraintsMet(pickList))
                return Continue;
            Pick pick = GetRealPick(pickList, 0);
            // The first non-null value wins: OurGeometry, then unknownObject if it is an
            // IInteractiveGeometry, else the previous Geometry. So a pick carrying neither leaves
            // the value unchanged.
            Geometry = pick.OurGeometry ?? (pick.unknownObject as IInteractiveGeometry) ?? Geometry;
            pickList.Clear();
            return Continue;
        }
        #endregion
    }
}
