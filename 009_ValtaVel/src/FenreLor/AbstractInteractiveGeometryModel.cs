/*
 * Base class for geometry models that react to a pointer interaction, keep a string-keyed
 * attribute bag and take part in undoable state changes. Setting Interaction subscribes to that
 * object's property changes, so each new PickVector recomputes CurrentPick through the subclass's
 * CalculateCurrentPick. A drag runs from CaptureInteraction, which snapshots the interaction, to
 * ReleaseInteraction, which clears the snapshot and calls NormalDragDone. Between StartTransaction
 * and EndTransaction, each change that Update applies is added to the open change list. Translate
 * and Rotate both end in Transform, which does nothing unless a subclass overrides it.
 */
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
	public abstract class AbstractInteractiveGeometryModel : BindableBase, ITestableModel, INotifyPropertyChanged, IGeometryAttributeProvider, ITransformable, IAbstractStateChangeOriginator
	{
		private Pick currentPick;

		protected bool captureInput = true;

		private GeometryModelInteraction interaction = null;

		/// <summary>
		/// Copy of the interaction taken when a drag began, so a subclass can compare the live pick
		/// against it; null outside a drag.
		/// </summary>
		protected GeometryModelInteraction interactionStart;

		private bool inDrag = false;

		private bool enableTracking = false;

		private CommandExecutedHandler commandExecuted;

		private AttributeDictionary attributes = null;

		private EventHandler<string> onAttributesChanged = null;

		protected CompositeStateChange changeList;

		public abstract void AddToBounds(BoundingBox b);

		public abstract Pick CalculateCurrentPick();

		public abstract void ProcessPotentialInteractionChanges(string change);

		public abstract bool Contains(BasicPickVector pick, bool ignoreCoordinateSystem = false);

		public virtual Pick CurrentPick
		{
			get
			{
				return currentPick;
			}
			protected set
			{
				SetProperty(ref currentPick, value);
			}
		}

		public virtual bool CaptureInput
		{
			get
			{
				return captureInput;
			}
			protected set
			{
				SetProperty(ref captureInput, value);
			}
		}

		public GeometryModelInteraction Interaction
		{
			get
			{
				return interaction;
			}
			set
			{
				// The model follows the changes of the interaction it is given.
				if (interaction != null)
					interaction.PropertyChanged -= CapturedInteraction_PropertyChanged;
				interaction = value;
				if (interaction != null)
					interaction.PropertyChanged += CapturedInteraction_PropertyChanged;
				// Raised even when the same interaction is set again; the unsubscribe and
				// resubscribe pair keeps exactly one handler attached.
				RaisePropertyChanged();
			}
		}

		public virtual bool CaptureInteraction()
		{
			// A drag starts from the interaction as it stands now.
			if (!captureInput || interaction == null)
				return false;
			// A new object is built rather than keeping the reference, because the live
			// interaction keeps changing while the drag goes on; calling this again during a drag
			// overwrites the start.
			interactionStart = new GeometryModelInteraction { Flags = interaction.Flags, View = interaction.View, PickVector = interaction.PickVector };
			inDrag = true;
			return true;
		}

		public virtual bool ReleaseInteraction()
		{
			// Without a prior successful capture this returns false and NormalDragDone is not
			// called; the interaction itself stays attached and subscribed.
			if (!inDrag)
				return false;
			inDrag = false;
			interactionStart = null;
			NormalDragDone();
			return true;
		}

		protected virtual void CapturedInteraction_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(GeometryModelInteraction.PickVector))
				HandlePickVectorChange();
		}

		protected virtual BasicPickVector PickVector
		{
			get
			{
				// With no interaction attached, reads give defaults and writes are dropped, here
				// and in InteractionView and CurrentInteractionFlags.
				return interaction == null ? default(BasicPickVector) : interaction.PickVector;
			}
			set
			{
				if (interaction != null)
					interaction.PickVector = value;
			}
		}

		protected InteractionViews InteractionView
		{
			get
			{
				return interaction == null ? InteractionViews.Native : interaction.View;
			}
			set
			{
				if (interaction != null)
					interaction.View = value;
			}
		}

		protected virtual void HandlePickVectorChange()
		{
			CurrentPick = CalculateCurrentPick();
		}

		protected bool InDrag => inDrag;

		protected virtual void NormalDragDone()
		{
		}

		protected virtual InteractionFlags CurrentInteractionFlags
		{
			get
			{
				return interaction == null ? InteractionFlags.None : interaction.Flags;
			}
			set
			{
				if (interaction != null)
					interaction.Flags = value;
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
				return enableTracking;
			}
			set
			{
				SetProperty(ref enableTracking, value);
			}
		}

		public bool SuppressPropertyChangeTracking
		{
			get
			{
				return !enableTracking;
			}
			set
			{
				// Goes through the EnableTracking setter, so the change notification names
				// EnableTracking rather than this property.
				EnableTracking = !value;
			}
		}

		public event CommandExecutedHandler CommandExecuted
		{
			add
			{
				commandExecuted += value;
			}
			remove
			{
				commandExecuted -= value;
			}
		}

		/// <summary>
		/// With no explicit command the caller's member name is passed, so a call from a method
		/// named Move reports "Move".
		/// </summary>
		public virtual void FireCommandExecuted([CallerMemberName] string command = "", params object[] args)
		{
			commandExecuted?.Invoke(this, new CommandExecutedArgs { Command = command, Args = args });
		}

		[XmlElement("Attributes")]
		public AttributeDictionary SerializedAttributes
		{
			get
			{
				// Created on first read, so the getter never returns null even after null was
				// assigned.
				return attributes ?? (attributes = new AttributeDictionary());
			}
			set
			{
				attributes = value;
			}
		}

		[XmlIgnore]
		public Dictionary<string, object> Attributes
		{
			get
			{
				return SerializedAttributes;
			}
			set
			{
				// The entries are copied before clearing because the value may be this same
				// dictionary, as in model.Attributes = model.Attributes; clearing first would
				// empty the source. A null value leaves the bag empty, and one notification with a
				// null key reports the whole replacement.
				List<KeyValuePair<string, object>> entries = value == null ? new List<KeyValuePair<string, object>>() : new List<KeyValuePair<string, object>>(value);
				SerializedAttributes.Clear();
				foreach (KeyValuePair<string, object> entry in entries)
					attributes[entry.Key] = entry.Value;
				NotifyAttributesChanged(null);
			}
		}

		public object this[string key]
		{
			get
			{
				object value;
				// A missing key and a key stored with null both read as null.
				return SerializedAttributes.TryGetValue(key, out value) ? value : null;
			}
			set
			{
				SerializedAttributes[key] = value;
				NotifyAttributesChanged(key);
			}
		}

		public event EventHandler<string> OnAttributesChanged
		{
			add
			{
				onAttributesChanged += value;
			}
			remove
			{
				onAttributesChanged -= value;
			}
		}

		private void NotifyAttributesChanged(string key)
		{
			onAttributesChanged?.Invoke(this, key);
		}

		public bool TryGetValue<T>(string key, ref T value)
		{
			object found;
			// A stored null fails the is T test, so it returns false and leaves value unchanged; a
			// boxed int does not match T = double either.
			if (!SerializedAttributes.TryGetValue(key, out found) || !(found is T))
				return false;
			value = (T)found;
			return true;
		}

		public T TryGetValue<T>(string key, T defaultValue)
		{
			T value = defaultValue;
			// Example: with an int 5 stored, TryGetValue<double>(key, 0.0) returns 0.0, because
			// the value is not a double.
			TryGetValue(key, ref value);
			return value;
		}

		public virtual bool InTransaction()
		{
			return changeList != null;
		}

		public virtual void StartTransaction(CompositeStateChange changeList)
		{
			this.changeList = changeList;
		}

		public virtual void EndTransaction()
		{
			changeList = null;
		}

		public virtual void CancelNullTransactions()
		{
			if (changeList != null && changeList.NoChange)
				EndTransaction();
		}

		public virtual bool Update(AbstractStateChange change)
		{
			// The target is set even when the change is not applied; only a change that is applied
			// is recorded, and only while a transaction is open.
			change.target = this;
			if (!(change is PropertyStateChange propertyChange) || !propertyChange.ApplyTo(this, false))
				return false;
			changeList?.Add(change);
			return true;
		}

		public virtual bool Revert(AbstractStateChange change)
		{
			// Revert and Repeat apply the change but never add it to the change list.
			return change is PropertyStateChange propertyChange && propertyChange.ApplyTo(this, true);
		}

		public virtual bool Repeat(ref AbstractStateChange change)
		{
			return change is PropertyStateChange propertyChange && propertyChange.ApplyTo(this, false);
		}

		public virtual void Transform(BasicMatrix xform)
		{
		}

		public virtual void Translate(BasicVector vector)
		{
			// Does nothing unless Transform is overridden.
			Transform(BasicMatrix.MakeTranslation(vector));
		}

		public virtual void Rotate(BasicPoint rotationCenter, BasicVector rotateOn, Degree angle)
		{
			// About the centre: there to the origin, turned, and back.
			Transform(BasicMatrix.MakeTranslation(new BasicVector(rotationCenter)) * BasicMatrix.CreateAngleAxis(angle.DoubleValue, rotateOn.x, rotateOn.y, rotateOn.z) * BasicMatrix.MakeTranslation(-new BasicVector(rotationCenter)));
		}

		public virtual void Reset()
		{
		}

		protected AbstractInteractiveGeometryModel()
		{
		}
	}
}
