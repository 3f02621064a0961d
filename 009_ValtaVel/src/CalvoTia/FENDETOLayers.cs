using ValtaVel;
using FenreLor;
using CalvoTia;
using System.Runtime.CompilerServices;

namespace CalvoTia {
	/// <summary>
	/// Defines a interface for design elements that are dynamically shown and hidden based on criteria that is externally defined
	/// (which is typically not part of the system).
	/// </summary>
	public interface IVisibilityManager {
		/// <summary>
		/// Queries the visibility manager to negotiate the visibility of a diagram element.
		/// </summary>
		/// <param name="criteria">the criteria by which the manager evaluates the preferred visible state of a diagram element</param>
		/// <returns>whether the element is currently (and temporarially allowed) to be visible</returns>
		bool IsVisible(string criteria);
	}
	/// <summary>
	/// Visibility manager that answers every query the same way, ignoring the criteria it is given.
	/// </summary>
	public class DefaultVisibilityManager : IVisibilityManager {
		private bool desiredVisiblityDefault;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DefaultVisibilityManager(bool desiredVisiblityDefault = true) {
			this.desiredVisiblityDefault = desiredVisiblityDefault;
		}
		/// <summary>
		/// Returns the default visibility.
		/// </summary>
		/// <param name="identifier">the object being queried</param>
		/// <returns>the default visibility the manager was made with</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsVisible(string identifier) {
			// The identifier is not examined, so any value, including null or empty, yields the
			// default.
			return desiredVisiblityDefault;
		}
	}


	/// <summary>
	/// Base class that adds dynamic visibility to a design element.
	/// </summary>
	/// Layers are used for styling purposes, and can be used this way, or as an alternative way of turning 
	/// their member elements off or on. When used as part of the system, it is easy to use <code><see cref="AdvancedVisibilityLayer"/></code>.
	/// to enable or disable a list of layer "members".
	public abstract class Layer : System.IComparable {
		private string description;
		private string quickHelp;

		private string name;
		private bool visible;
		private int contentCount;
		private bool disableVisibleToggle;
		/// <summary>
		/// Each concrete layer draws its own content through the renderer it is given.
		/// </summary>
		public abstract void Render(IGeometryRenderer renderer);
		public virtual string Name {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				name = value;
			}
		}
		public virtual string ToolTip {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return description;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				description = value;
			}
		}
		public virtual string QuickHelp {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return quickHelp;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				quickHelp = value;
			}
		}

		public virtual bool Visible {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return visible;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				visible = value;
			}
		}
		public virtual int ContentCount {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return contentCount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				contentCount = value;
			}
		}

		public virtual bool DisableVisibleToggle {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return disableVisibleToggle;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				disableVisibleToggle = value;
			}
		}
		/// <summary>
		/// Layers sort by name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int CompareTo(object obj) {
			return string.Compare(Name, (obj as Layer)?.Name, System.StringComparison.CurrentCulture);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString() {
			return Name;
		}
		/// <summary>
		/// A new layer is shown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected Layer() {
			visible = true;
		}
	}
	/// <summary>
	/// A base class for a kind of layer that can be made visible or invisisble. 
	/// When visibility is toggled the system raises an event for further system processing such as
	/// contextual rendering on the current screen.
	/// </summary>
	public class SimpleVisibilityLayer : Layer {
		private int layerCount;
		/// <summary>
		/// The second argument carries the visibility flag passed by whoever raises the event.
		/// </summary>
		public delegate void VisibleChangedHandler(object sender, bool visibilityChanged);
		private VisibleChangedHandler visibleChanged;
		/// <summary>
		/// A constructor that creates a simple visibility layer need for isolating content to contextually aid the function and experience of the user
		/// BuildLayer methods deal with the differences for complicated collections, but all layers are invariably based on the same
		/// foundational concepts
		/// </summary>
		/// <param name="name">the name of the layer to be shown on any user interfaces involving layer visibility</param>
		/// <param name="description">the tool tip for the layer to be shown on any user interfaces involving layer visibility</param>
		/// <param name="quickHelp">and the quick help for the layer to be shown on any user interfaces involving layer visibility</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SimpleVisibilityLayer(string name, string description = "", string quickHelp = "") {
			Name = name;
			ToolTip = description;
			QuickHelp = quickHelp;
			base.Visible = true;
		}
		private IVision vision;
		/// <summary>
		/// A layer drawn the way the given vision describes.
		/// </summary>
		/// <param name="vision">how the layer's content is seen</param>
		public SimpleVisibilityLayer(IVision vision) {
			this.vision = vision;
			base.Visible = vision.Visible;
		}
		/// <summary>
		/// A property that indicates that the visibility of an entity or a child of the entity is visible. Logically,
		/// when this is false, nothing is rendered, and by definition nothing is visible.
		/// </summary>
		public override bool Visible {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return base.Visible;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				// Showing or hiding the layer is told to the system, so the screen can follow.
				if (base.Visible == value) {
					return;
				}
				base.Visible = value;
				visibleChanged?.Invoke(this, value);
			}
		}
		public override int ContentCount {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return layerCount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				layerCount = value;
			}
		}

		public event VisibleChangedHandler OnVisibleChanged {
			[MethodImpl(MethodImplOptions.NoInlining)]
			add {
				visibleChanged += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove {
				visibleChanged -= value;
			}
		}
		/// <summary>
		/// A simple layer holds no members of its own; layers that do draw them here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void RenderMembers(IGeometryRenderer renderer) {
		}
		/// <summary>
		/// A hidden layer draws nothing; a shown one draws its members in its vision's colour.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Render(IGeometryRenderer renderer) {
			if (!Visible) {
				return;
			}
			if (vision != null) {
				renderer.SetColor(vision.Color);
			}
			RenderMembers(renderer);
		}
	}

	/// <summary>
	/// This class represents the collection of layers as part of the ordinarty operation of the system.
	/// </summary>
	public class LayerManager : IVisibilityManager {
		/// <summary>
		/// Layers are held in a tree rather than a flat list.
		/// </summary>
		protected TreeNode<Layer> layers;
		/// <summary>
		///For the display and print systems this function returns whether a layer is visible
		/// </summary>
		/// <param name="identifier">the identifier of the layer being queried</param>
		/// <returns>whether the layer is visisble</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsVisible(string identifier) {
			// An identifier no layer is named by is visible.
			TreeNode<Layer> node = layers.FindNode(layer => layer != null && layer.Name == identifier);
			return node == null || node.Data.Visible;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayerManager() {
			layers = new TreeNode<Layer>();
		}
	}

	/// <summary>
	/// How the content of a layer is seen: its colour, and whether it is highlighted and visible.
	/// </summary>
	public interface IVision {
		bool Highlighted { get; }
		System.Drawing.Color Color { get; }
		bool Visible { get; }
	}

	public class LayerVision : IVision {
		public LayerVision(bool highlighted, System.Drawing.Color color, bool visible) {
			Highlighted = highlighted;
			Color = color;
			Visible = visible;
		}
		public bool Highlighted { get; }
		public System.Drawing.Color Color { get; }
		public bool Visible { get; }
	}
}
