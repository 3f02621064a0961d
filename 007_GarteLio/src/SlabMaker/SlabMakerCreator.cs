using System;
using System.Windows.Forms;
using GarteLio;

namespace SlabMaker {
	/// <summary>
	/// This class creates a SlabMakerForm object.
	/// </summary>
	public class SlabMakerCreator : IProductCreator, IDisposable {
		// Data members:          
		private string buttonName;
		private SlabMakerForm slabMakerForm;
		private bool formInitialized;
		private SlabMakerForm.SaveSlabsToLayout saveSlabsToLayout;
		private bool isLite;
		private string forcedLoad;
		// Constructor:
		public SlabMakerCreator(SlabMakerForm.SaveSlabsToLayout layoutSaver, bool slabMakerLite = false) {
			saveSlabsToLayout = layoutSaver;
			isLite = slabMakerLite;
		}
		// MEMBER FUNCTIONS:
		public Control GetUserInterface(IProductCreatorManager manager, FENDETOSecurity.Security hasp) {
			if (!formInitialized) {
				slabMakerForm = new SlabMakerForm(saveSlabsToLayout);
				formInitialized = true;
			}
			return slabMakerForm;
		}
		/// <summary>
		/// A file the host asks the product to load.
		/// </summary>
		public string ForcedLoad {
			get {
				return forcedLoad;
			}
			set { forcedLoad = value; }
		}
		/// <summary>
		/// Shown in the products list at the top right corner; currently always null.
		/// </summary>
		public Control ProductMenu { // To be displayed in the products list at the top right corner.
			get {
				return null; 
			}
		}
		public string FileExtension {
			get {
				return null; }
		}
		/// <summary>
		/// Changing the name drops the cached form and marks it uninitialized; setting the same
		/// name keeps the existing form.
		/// </summary>
		public string ButtonName {
			get {
				return buttonName; }
			set {
				if (buttonName != value) {
					slabMakerForm = null;
					formInitialized = false;
				}
				buttonName = value; 
			}
		}
		public string Title {
			get {
				return isLite ? "Slab Maker Lite" : "Slab Maker"; }
		}
		/// <summary>
		/// The saver that takes the slabs made to a layout; a form already made keeps the one it
		/// was made with.
		/// </summary>
		public SlabMakerForm.SaveSlabsToLayout LayoutSaver {
			get {
				return saveSlabsToLayout; }
			set { saveSlabsToLayout = value; } }
		public Control RestoreModelState(string filename, IProductCreatorManager manager, FENDETOSecurity.Security hasp) {
			return GetUserInterface(manager, hasp);
		}
		public void KeyCommand(System.Windows.Forms.Keys code) { return; }				
		public void KeyCommand(string barcode) { return; }
		/// <summary>
		/// Always returns true.
		/// </summary>
		public bool Shutdown() {
			return true;
		}
		public static string GetHelpEntry() {
			return null;
		}

		// Dispose(bool disposing) executes in two distinct scenarios.
		// If disposing equals true, the method has been called directly
		// or indirectly by a user's code. Managed and unmanaged resources
		// can be disposed.
		// If disposing equals false, the method has been called by the
		// runtime from inside the finalizer and you should not reference
		// other objects. Only unmanaged resources can be disposed.
		protected virtual void Dispose(bool disposing) {
			if (disposing)
				slabMakerForm?.Dispose();
		}
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
