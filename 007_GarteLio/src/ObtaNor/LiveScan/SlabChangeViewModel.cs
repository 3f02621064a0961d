/*
 * Holds one scanned slab change for data binding: scan metadata, the slab's location and status
 * before and after, slab details, and status-validation and selection flags, each raising
 * property-change notifications. UpdateFrom merges an incoming change and then derives
 * Classification from WorkingView, NewLocation and OldLocation. Once IsClassificationFinal is true
 * it cannot be cleared, which freezes Classification against later merges. Status edits work on
 * the OldStatus/NewStatus pair: UndoStatusChange swaps them and StatusChangeCommitted makes them
 * equal. As a comparer it treats two changes as equal only by ScanID.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Prism.Mvvm;

namespace ObtaNor.LiveScan
{
    [DebuggerDisplay("{GetDebuggerDisplay(),nq}")]
    public partial class SlabChangeViewModel : BindableBase, IEqualityComparer<SlabChangeViewModel>
    {

        #region fields
        //meta
        Guid scanID;
        Guid? slabUID;

        //changes
        DateTime timestamp;
        string barcode;
        string newStatus;
        string oldStatus;
        ChangeType classification;
        bool isClassificationFinal;
        bool isSynchronized;
        string username;
        string location;
        /// <summary>
        /// While this is null, IsUnexpected, IsNotScanned and IsUnknown are all false, whatever the
        /// locations are.
        /// </summary>
        string workingView;
        string oldLocation;
        DateTime creationDate;
        string material;
        string name;
        string thickness;
        DateTime slabValidFrom;

        //status validations
        bool hasStatusValidationError;
        string statusValidationError;
        bool statusValidationChecked;
        string validationErrorType;
        bool selected;
        bool isDeleted;
        #endregion


        #region public properties

        //meta
        public Guid ScanID { get => scanID; private set { SetProperty(ref scanID, value); } }
        public Guid? SlabUID { get => slabUID; set { SetProperty(ref slabUID, value); } }

        //changes
        public DateTime Timestamp { get => timestamp; set { SetProperty(ref timestamp, value); } }
        public string Barcode { get => barcode; private set { SetProperty(ref barcode, value); } }
        public bool IsSynchronized { get => isSynchronized; set { SetProperty(ref isSynchronized, value); } }
        /// <summary>
        /// Backed by the field named location, not a field named newLocation.
        /// </summary>
        public string NewLocation { get => location; set { SetProperty(ref location, value); } }
        public bool HasStatusValidationError { get => hasStatusValidationError; set { SetProperty(ref hasStatusValidationError, value); } }
        public string StatusValidationError { get => statusValidationError; set { SetProperty(ref statusValidationError, value); } }
        public bool IsStatusValidationChecked { get => statusValidationChecked; set { SetProperty(ref statusValidationChecked, value); } }
        public string NewStatus { get => newStatus; set { SetProperty(ref newStatus, value); } }
        /// <summary>
        /// The kind of validation error the status validation service reported (its ErrorType).
        /// </summary>
        public string ValidationErrorType { get => validationErrorType; set { SetProperty(ref validationErrorType, value); } }
        /// <summary>
        /// Set on a change that is to leave the list; the state manager removes queued changes that
        /// carry it and places the others.
        /// </summary>
        public bool IsDeleted { get => isDeleted; set { SetProperty(ref isDeleted, value); } }

        /// <summary>
        /// A change that has no scan id yet (a barcode just scanned, not yet stored) is new.
        /// </summary>
        public bool IsNew() => ScanID == Guid.Empty;

        /// <summary>
        /// A modified change has to be synchronized again.
        /// </summary>
        public void MarkModified()
        {
            // Only clears the flag; nothing here sets it back to true.
            IsSynchronized = false;
        }

        /// <summary>
        /// Sets the flag and the message together so that HasStatusValidationError and
        /// StatusValidationError stay consistent.
        /// </summary>
        public void SetStatusValidationError(string error)
        {
            HasStatusValidationError = true;
            StatusValidationError = error;
        }

        /// <summary>
        /// Resets the message to null along with the flag. IsStatusValidationChecked is left as it
        /// is.
        /// </summary>
        public void ClearStatusValidationError()
        {
            HasStatusValidationError = false;
            StatusValidationError = null;
        }

        public void MarkStatusValidationChecked()
        {
            IsStatusValidationChecked = true;
        }

        /// <summary>
        /// Merges only the signals that the incoming change carries and then reclassifies. With
        /// fromDatabase true, the result becomes final.
        /// </summary>
        public void UpdateFrom(SlabChangeViewModel incoming, bool fromDatabase = false)
        {
            // A null incoming change leaves this one untouched, and no reclassification runs.
            if (incoming == null) return;
            // A null location from the incoming change keeps the current value rather than erasing
            // it.
            NewLocation = incoming.NewLocation ?? NewLocation;
            // A location classification keeps its own NewStatus, so an incoming status is ignored
            // for it.
            if (incoming.NewStatus != null && Classification != ChangeType.Location) NewStatus = incoming.NewStatus;
            if (incoming.OldStatus != null) OldStatus = incoming.OldStatus;
            // Example: WorkingView "A1", incoming NewLocation "a1", OldLocation "B2",
            // Classification NoChange and not final. IsInView is true because the comparison
            // ignores case, so IsUnexpected is false. IsLocation is true, so the result is
            // LocationChanged.
            UpdateClassificationFromSignals(fromDatabase);
        }

        /// <summary>
        /// Never makes the classification final. It is also skipped for every case that the early
        /// return excludes.
        /// </summary>
        public void ForceReclassification()
        {
            UpdateClassificationFromSignals();
        }

        /// <summary>
        /// Classifies a scan from its location against the working view: outside the view it is
        /// unexpected, inside it a move or no change. Changes that are no scan (not scanned,
        /// unknown, unexpected), location scans and final classifications keep theirs; a change
        /// read back from the database becomes final.
        /// </summary>
        private void UpdateClassificationFromSignals(bool fromDatabase = false)
        {
            if (IsClassificationFinal || !IsAKindOfScan || Classification == ChangeType.Location) return;
            // Unexpected is tested first, so a scan outside the view is Unexpected even when its
            // location also differs from OldLocation.
            Classification = IsUnexpected ? ChangeType.Unexpected
                : IsLocation ? ChangeType.LocationChanged
                : ChangeType.NoChange;
            // Finality is set only after the new classification is applied, so a change read from
            // the database keeps this result.
            if (fromDatabase) IsClassificationFinal = true;
        }



        public ChangeType Classification { get => classification; set { SetProperty(ref classification, value); } }
        public bool IsClassificationFinal
        {
            get => isClassificationFinal;
            set
            {
                // One-way latch: setting false, or setting true again, does nothing and raises no
                // notification.
                if (!isClassificationFinal && value)
                {
                    isClassificationFinal = value;
                    base.OnPropertyChanged(nameof(IsClassificationFinal));
                }
            }
        }
        public string Username { get => username; set { SetProperty(ref username, value); } }
        /// <summary>
        /// Unlike the SetProperty setters, this one raises a notification even when the value is
        /// unchanged.
        /// </summary>
        public string WorkingView { get => workingView; private set { workingView = value; OnPropertyChanged(nameof(WorkingView)); } }
        public string OldLocation { get => oldLocation; set { oldLocation = value; OnPropertyChanged(nameof(OldLocation)); } }
        public string OldStatus { get => oldStatus; set { oldStatus = value; OnPropertyChanged(nameof(OldStatus)); } }

        //slab
        public DateTime CreationDate { get => creationDate; set { SetProperty(ref creationDate, value); } }
        public string Material { get => material; set { material = value; OnPropertyChanged(nameof(Material)); } }
        public string Name { get => name; set { name = value; OnPropertyChanged(nameof(Name)); } }
        public string Thickness { get => thickness; set { thickness = value; OnPropertyChanged(nameof(Thickness)); } }
        public DateTime SlabValidFrom { get => slabValidFrom; set { slabValidFrom = value; OnPropertyChanged(nameof(SlabValidFrom)); } }

        #endregion


        public SlabChangeViewModel()
        {
        }

        public SlabChangeViewModel(
           Guid scanID, Guid? slabUID, DateTime timestamp, string barcode,
           string newLocation, string newStatus, ChangeType classification,
           string username, string workingView, string oldLocation,
           string oldStatus, DateTime creationDate, string material, string name, string thickness, DateTime slabValidFrom)
        {
            this.ScanID = scanID;
            this.SlabUID = slabUID;
            this.Timestamp = timestamp;
            this.Barcode = barcode;
            this.NewLocation = newLocation;
            this.NewStatus = newStatus;
            this.Classification = classification;
            this.Username = username;
            this.WorkingView = workingView;
            this.OldLocation = oldLocation;
            this.OldStatus = oldStatus;
            this.CreationDate = creationDate;
            this.Material = material;
            this.Name = name;
            this.Thickness = thickness;
            this.SlabValidFrom = slabValidFrom;
        }

        /// <summary>
        /// Writes the barcode field directly, so no Barcode notification is raised. ScanID stays
        /// Guid.Empty, so IsNew returns true.
        /// </summary>
        public SlabChangeViewModel(string barcodeScan, DateTime timestamp, ChangeType classification)
        {
            barcode = barcodeScan;
            this.Timestamp = timestamp;
            this.Classification = classification;
        }

        public SlabChangeViewModel Clone()
        {
            // IsSynchronized, IsDeleted and ValidationErrorType are not copied, so the clone
            // starts with their defaults. IsClassificationFinal copies correctly because the
            // clone's latch starts false.
            return new SlabChangeViewModel
            {
                ScanID = ScanID,
                SlabUID = SlabUID,
                Timestamp = Timestamp,
                Barcode = Barcode,
                NewLocation = NewLocation,
                NewStatus = NewStatus,
                Classification = Classification,
                IsClassificationFinal = IsClassificationFinal,
                Username = Username,
                WorkingView = WorkingView,
                Selected = Selected,
                OldLocation = OldLocation,
                OldStatus = OldStatus,
                CreationDate = CreationDate,
                Material = Material,
                Name = Name,
                Thickness = Thickness,
                SlabValidFrom = SlabValidFrom,
                HasStatusValidationError = hasStatusValidationError,
                StatusValidationError = statusValidationError,
                IsStatusValidationChecked = statusValidationChecked
            };
        }
        /// <summary>
        /// True for every classification except Unexpected, NotScanned and Unknown.
        /// </summary>
        public bool IsAKindOfScan { get => Classification != ChangeType.Unexpected && Classification != ChangeType.NotScanned && Classification != ChangeType.Unknown; }
        /// <summary>
        /// Compares ignoring case. Two nulls count as equal, so a null location matches a null
        /// working view.
        /// </summary>
        public bool IsInView { get => string.Equals(NewLocation, WorkingView, StringComparison.OrdinalIgnoreCase); }
        /// <summary>
        /// With a working view set, these three cases split by scan kind and view: a scan outside
        /// the view is unexpected, a non-scan inside it is not scanned, and a non-scan outside it
        /// is unknown. A scan inside the view matches none of the three.
        /// </summary>
        public bool IsUnexpected { get => WorkingView != null && IsAKindOfScan && !IsInView; }
        public bool IsNotScanned { get => WorkingView != null && !IsAKindOfScan && IsInView; }
        public bool IsUnknown { get => !IsAKindOfScan && WorkingView != null && !IsInView; }
        /// <summary>
        /// Compares ignoring case, so "b2" and "B2" are not a move.
        /// </summary>
        public bool IsLocation { get => !string.Equals(NewLocation, OldLocation, StringComparison.OrdinalIgnoreCase); }
        /// <summary>
        /// Compares ignoring case. After StatusChangeCommitted this is false.
        /// </summary>
        public bool IsStatusChanged { get => !string.Equals(NewStatus, OldStatus, StringComparison.OrdinalIgnoreCase); }

        /// <summary>
        /// Swaps the two values, so calling this twice restores the original pair.
        /// </summary>
        public void UndoStatusChange()
        {
            var previous = OldStatus;
            OldStatus = NewStatus;
            NewStatus = previous;
        }

        public void StatusChangeCommitted()
        {
            OldStatus = NewStatus;
            // IsStatusChanged is computed rather than stored, so its notification has to be raised
            // explicitly.
            OnPropertyChanged(nameof(IsStatusChanged));
        }

        public bool Selected { get => selected; set { SetProperty(ref selected, value); } }

        /// <summary>
        /// Two changes are the same scan when their scan ids match, as the state manager removes
        /// them.
        /// </summary>
        public bool Equals(SlabChangeViewModel x, SlabChangeViewModel y)
        {
            // The same instance, including two nulls, is equal. A single null is never equal to a
            // change.
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            // Every new change has ScanID Guid.Empty, so all unsaved changes compare equal to each
            // other.
            return x.ScanID == y.ScanID;
        }

        public int GetHashCode(SlabChangeViewModel obj)
        {
            // Hashes the same key that Equals compares, so equal changes give equal hashes.
            return obj.ScanID.GetHashCode();
        }

        private string GetDebuggerDisplay()
        {
            // The debugger shows the change by its new location only.
            return NewLocation;
        }
    }
}
