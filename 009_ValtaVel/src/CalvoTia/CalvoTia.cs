using System;
using System.ComponentModel;
using System.Dynamic;
using System.Linq.Expressions;
using System.Media;
using System.Runtime.CompilerServices;
using PelleVio;
namespace CalvoTia {
	/// <summary>
	/// Deelgate for handling <code><see cref="AbstractStateChange"/></code> events.
	/// </summary>
	/// <param name="sender">the instance of the object that owns the event</param>
	/// <param name="args">the arguments associated with a state change event</param>
	public delegate void ChangeHandler(object sender, StateChangeArgs args);

	/// <summary>
	/// Defines a class that implements the basic service needed by a dynamic class for handling
	/// all state changes in a transaction-friendly way (i.e. supports <code><see cref="ICloneable"/></code>.
	/// Manages all activities and services associated with the notification of a state change to a property or 
	/// field of a dynamic class.
	/// </summary>
	/// <remarks>
	/// Each instance of this class mediates the state changes of a corresponding object instance as defined by the class that extends this
	/// abstract class.
	/// </remarks>
	public interface IAbstractStateChangeOriginator : INotifyPropertyChanged {
		/// <summary>
		/// Starts a new transaction for all subsequent state changes until the transcation is closed with a call to EndTransaction
		/// </summary>
		/// <param name="changeList">the list to which all subsequent state changes will added as part of this transaction</param>
		void StartTransaction(CompositeStateChange changeList);
		/// <summary>
		/// And ends the current transaction. If there are no changes in the transaction set determined at the time of the call to EndTransaction
		/// </summary>
		void EndTransaction();
		/// <summary>
		/// Checks the currently open transaction for any actual changes - if none found the transaction completed by calling EndTransaction
		/// </summary>
		void CancelNullTransactions();
		/// <summary>
		/// Determines whether there is currently an open transaction
		/// </summary>
		/// <returns>whether there is an open transaction</returns>
		bool InTransaction();
		/// <summary>
		/// Creates a new state change object in the object's native change list and prepares to receive the new value (update), final logging (if applicable), 
		/// and then issues all notifications (if updates are successful) for anyone subscribing to state changes using PropertyChanged
		/// </summary>
		/// <param name="change">the proposed state change that will be added to the native change list</param>
		bool Update(AbstractStateChange change);
		/// <summary>
		/// Reverts an existing state change object in the object's native change list; issues all notifications for anyone subscribing to state changes using PropertyChanged.
		/// </summary>
		/// <param name="change">the proposed state change that will be reverted</param>
		bool Revert(AbstractStateChange change);
		/// <summary>
		/// Repeats state change earlier done.
		/// </summary>
		/// <param name="change">the object previously reverted that will ba repeated</param>
		bool Repeat(ref AbstractStateChange change);
	}

	/// <summary>
	/// Defines an object (typically the property of an object) that stores the state of a property by capturing the property's old value and new value
	/// and making it available to any (not always default) implementor of the services defined by <code><see cref="IAbstractStateChangeOriginator"/></code>
	/// </summary>
	/// <remarks>
	/// Each instance of a state change created to support state changes of a corresponding object instance as defined by the class that extends this
	/// abstract class.
	/// </remarks>
	public abstract class AbstractStateChange : ICloneable {
		/// <summary>
		/// Holds the <code><see cref="IAbstractStateChangeOriginator"/></code> that has as a native change list in which to store this state change.
		/// </summary>
		public IAbstractStateChangeOriginator target;
		/// <summary>
		/// Each subclass decides whether its captured old and new values amount to no change at
		/// all. Per the interface's description, CancelNullTransactions relies on this to find
		/// transactions with no actual changes.
		/// </summary>
		abstract public bool NoChange { get; }
		/// <summary>
		/// Required by ICloneable. The result is typed object, so callers must cast it back to the
		/// concrete state change type.
		/// </summary>
		abstract public object Clone();
		/// <summary>
		/// Applies the new value of the property held by this state change
		/// </summary>
		/// <returns>true always</returns>
		/// <remarks>This a a default implementation which may be overridden by any class extending this class</remarks>
		virtual public bool Update() {
			// The base reports success without touching any state, so a subclass that only records
			// values still counts as applied.
			return true;
		}
		/// <summary>
		/// Restores the old value of the property held by this state change
		/// </summary>
		/// <returns>true always</returns>
		/// <remarks>This a a default implementation which may be overridden by any class extending this class</remarks>
		virtual public bool Revert() {
			// The restore step is likewise a success with no effect unless a subclass overrides
			// it.
			return true;
		}
		/// <summary>
		/// A default implementation for combining two state changes in a sequence
		/// </summary>
		/// <param name="followingChange">the change to be combined with this change</param>
		/// <returns>true always</returns>
		virtual public bool Combine(AbstractStateChange followingChange) {
			// The base reports a successful combine but does not merge anything from
			// followingChange, and followingChange itself is left as it is.
			return true;
		}
	}


}
