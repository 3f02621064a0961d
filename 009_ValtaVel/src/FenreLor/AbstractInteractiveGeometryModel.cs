using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using PririRen;
using GarviZo;
using GarviZo.Unit;
using ObveRex;
using CalvoTia;
using PelleVio;
using Prism.Mvvm;

namespace FenreLor
{
	/// <summary>
	/// Base for pickable, editable geometry: subclasses supply bounds, picking, hit testing and
	/// reaction to interaction changes, while this class holds attributes, undo transactions and
	/// transforms.
	/// </summary>
	public abstract class AbstractInteractiveGeometryModel : BindableBase, ITestableModel, INotifyPropertyChanged, IGeometryAttributeProvider, ITransformable, IAbstractStateChangeOriginator
	{
		private Pick currentPick;

		protected bool captureInput = true;

		private GeometryModelInteraction interaction = null;

		protected GeometryModelInteraction interactionStart;

		private bool inDrag = false;

		private bool enableTracking = false;

		private CommandExecutedHandler commandExecuted;

		private AttributeDictionary attributes = null;

		private EventHandler<string> onAttributesChanged = null;

		protected CompositeStateChange changeList;

		/// <summary>
		/// Subclasses grow the given box to include their geometry instead of returning a new one.
		/// </summary>
		public abstract void AddToBounds(BoundingBox b);

		public abstract Pick CalculateCurrentPick();

		public abstract void ProcessPotentialInteractionChanges(string change);

		/// <summary>
		/// ignoreCoordinateSystem defaults to false, so hit tests take the coordinate system into
		/// account unless a caller asks otherwise.
		/// </summary>
		public abstract bool Contains(BasicPickVector pick, bool ignoreCoordinateSystem = false);

		public virtual Pick CurrentPick
		{
			get
			{
				return default(Pick);
			}
			protected set
			{
			}
		}

		public virtual bool CaptureInput
		{
			get
			{
				return true;
			}
			protected set
			{
			}
		}

		public GeometryModelInteraction Interaction
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public virtual bool CaptureInteraction()
		{
			return true;
		}

		public virtual bool ReleaseInteraction()
		{
			return true;
		}

		protected virtual void CapturedInteraction_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}

		protected virtual BasicPickVector PickVector
		{
			get
			{
				return default(BasicPickVector);
			}
			set
			{
			}
		}

		protected InteractionViews InteractionView
		{
			get
			{
				return default(InteractionViews);
			}
			set
			{
			}
		}

		protected virtual void HandlePickVectorChange()
		{
		}

		protected bool InDrag => true;

		protected virtual void NormalDragDone()
		{
		}

		protected virtual InteractionFlags CurrentInteractionFlags
		{
			get
			{
				return default(InteractionFlags);
			}
			set
			{
			}
		}

		public virtual string GetHelp()
		{
			return null;
		}

		public bool EnableTracking
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		public bool SuppressPropertyChangeTracking
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		public event CommandExecutedHandler CommandExecuted
		{
			add
			{
			}
			remove
			{
			}
		}

		/// <summary>
		/// CallerMemberName fills command with the calling member's name when no argument is given,
		/// so callers usually pass only args.
		/// </summary>
		public virtual void FireCommandExecuted([CallerMemberName] string command = "", params object[] args)
		{
		}

		/// <summary>
		/// The attributes are written under an element named Attributes; the dictionary view below
		/// is XmlIgnore so the same data is not written twice.
		/// </summary>
		[XmlElement("Attributes")]
		public AttributeDictionary SerializedAttributes
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[XmlIgnore]
		public Dictionary<string, object> Attributes
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Indexer over the same attribute store as Attributes, keyed by attribute name.
		/// </summary>
		public object this[string key]
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public event EventHandler<string> OnAttributesChanged
		{
			add
			{
			}
			remove
			{
			}
		}

		private void NotifyAttributesChanged(string key)
		{
		}

		/// <summary>
		/// value is passed by ref and the bool result reports success; the other overload takes a
		/// fallback value instead.
		/// </summary>
		public bool TryGetValue<T>(string key, ref T value)
		{
			return true;
		}

		public T TryGetValue<T>(string key, T defaultValue)
		{
			return default(T);
		}

		public virtual bool InTransaction()
		{
			return true;
		}

		/// <summary>
		/// The supplied CompositeStateChange is the collection the protected changeList field
		/// exposes to subclasses.
		/// </summary>
		public virtual void StartTransaction(CompositeStateChange changeList)
		{
		}

		public virtual void EndTransaction()
		{
		}

		public virtual void CancelNullTransactions()
		{
		}

		public virtual bool Update(AbstractStateChange change)
		{
			return true;
		}

		public virtual bool Revert(AbstractStateChange change)
		{
			return true;
		}

		/// <summary>
		/// change is passed by ref, so a repeat may hand a different change object back to the
		/// caller.
		/// </summary>
		public virtual bool Repeat(ref AbstractStateChange change)
		{
			return true;
		}

		public virtual void Transform(BasicMatrix xform)
		{
		}

		public virtual void Translate(BasicVector vector)
		{
		}

		/// <summary>
		/// The angle is a Degree value, not radians; rotateOn gives the axis through
		/// rotationCenter.
		/// </summary>
		public virtual void Rotate(BasicPoint rotationCenter, BasicVector rotateOn, Degree angle)
		{
		}

		public virtual void Reset()
		{
		}

		protected AbstractInteractiveGeometryModel()
		{
		}
	}
}
