/*
 * Bindable, XML-serializable description of one calibration zone: four corner points, an enable
 * flag, display and calibration names, camera, threshold tolerance, ordinal and reference image
 * date. Most setters go through SetProperty, which ignores equal values and raises
 * PropertyChanged, and then raise it a second time for the same property. CropBoundaryValid checks
 * that the corners are ordered left to right and top to bottom.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace GarteLio;

[Serializable]
public class CalibrationRow : INotifyPropertyChanged
{
    /// <summary>
    /// Backing delegate for the PropertyChanged accessors; it is null while nobody is subscribed,
    /// which OnPropertyChanged checks.
    /// </summary>
    private PropertyChangedEventHandler propertyChanged;

    private Point upperLeft;

    private Point lowerLeft;

    private Point upperRight;

    private Point lowerRight;

    private bool enabled;

    private string name;

    private string calibrationName;

    private CalibrationData2 calibration;

    private string camera;

    private int thresholdTolerance;

    private int ordinal;

    private string referenceImageDate;

    private bool clonedItem;

    public event PropertyChangedEventHandler PropertyChanged
    {
        add
        {
            propertyChanged += value;
        }
        remove
        {
            propertyChanged -= value;
        }
    }

    public Point UpperLeft
    {
        get
        {
            return upperLeft;
        }
        set
        {
            // A real change raises PropertyChanged twice with the name UpperLeft, once inside
            // SetProperty and once here; assigning the same point raises nothing. The other
            // SetProperty-based setters behave the same way.
            if (SetProperty(ref upperLeft, value))
            {
                OnPropertyChanged();
            }
        }
    }

    public Point LowerLeft
    {
        get
        {
            return lowerLeft;
        }
        set
        {
            if (SetProperty(ref lowerLeft, value))
            {
                OnPropertyChanged();
            }
        }
    }

    public Point UpperRight
    {
        get
        {
            return upperRight;
        }
        set
        {
            if (SetProperty(ref upperRight, value))
            {
                OnPropertyChanged();
            }
        }
    }

    public Point LowerRight
    {
        get
        {
            return lowerRight;
        }
        set
        {
            if (SetProperty(ref lowerRight, value))
            {
                OnPropertyChanged();
            }
        }
    }

    public bool Enabled
    {
        get
        {
            return enabled;
        }
        set
        {
            if (SetProperty(ref enabled, value))
            {
                OnPropertyChanged();
            }
        }
    }

    public string Camera
    {
        get
        {
            return camera;
        }
        set
        {
            // Like the ClonedItem setter, this one raises PropertyChanged on every assignment,
            // even of the same value.
            camera = value;
            OnPropertyChanged();
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            if (SetProperty(ref name, value))
            {
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// Derived from clonedItem and skipped by XmlSerializer; changing ClonedItem raises a
    /// notification only for ClonedItem, not for this property.
    /// </summary>
    [XmlIgnore]
    public bool NotClonedItem => !clonedItem;

    /// <summary>
    /// Skipped by XmlSerializer, so after deserialization it is null until first read, when the
    /// getter creates a fresh Stage0 CalibrationData2; assigning null has the same result on the
    /// next read.
    /// </summary>
    [XmlIgnore]
    public CalibrationData2 Calibration
    {
        get
        {
            if (calibration == null)
            {
                calibration = new CalibrationData2(null, CalibrationData2.Stages.Stage0);
            }
            return calibration;
        }
        set
        {
            if (SetProperty(ref calibration, value))
            {
                OnPropertyChanged();
            }
        }
    }

    public string CalibrationName
    {
        get
        {
            return calibrationName;
        }
        set
        {
            if (SetProperty(ref calibrationName, value))
            {
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// Reads calibrationName directly and raises no notification of its own.
    /// </summary>
    public string DisplayName => calibrationName;

    public bool ClonedItem
    {
        get
        {
            return clonedItem;
        }
        set
        {
            clonedItem = value;
            OnPropertyChanged();
        }
    }

    public int ThresholdTolerance
    {
        get
        {
            return thresholdTolerance;
        }
        set
        {
            if (SetProperty(ref thresholdTolerance, value))
            {
                OnPropertyChanged();
            }
        }
    }

    public int Ordinal
    {
        get
        {
            return ordinal;
        }
        set
        {
            if (SetProperty(ref ordinal, value))
            {
                OnPropertyChanged();
            }
        }
    }

    public string ReferenceImageDate
    {
        get
        {
            return referenceImageDate;
        }
        set
        {
            if (SetProperty(ref referenceImageDate, value))
            {
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// Compares with EqualityComparer&lt;T&gt;.Default, which uses Point's value equality and
    /// ordinal string equality, and returns whether the field changed so the caller can act on it.
    /// </summary>
    private bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return false;
        }
        field = value;
        OnPropertyChanged(propertyName);
        return true;
    }

    private void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
        propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Requires the top and bottom edges to run left to right and both sides to run top to bottom,
    /// with equal coordinates allowed; an upper left at (10, 5) and an upper right at (8, 5) fail.
    /// Diagonal corners are not compared.
    /// </summary>
    public bool CropBoundaryValid()
    {
        if (UpperLeft.X > UpperRight.X || LowerLeft.X > LowerRight.X)
        {
            return false;
        }
        if (UpperLeft.Y > LowerLeft.Y || UpperRight.Y > LowerRight.Y)
        {
            return false;
        }
        return true;
    }

    public override string ToString()
    {
        return string.Format("Check to Include in Zones\nName: {0}\nEnabled: {1}\nUpperLeft: {2}, {3}\nLowerLeft: {4}, {5}\nUpperRight: {6}, {7}\nLowerRight: {8}, {9}", Name, Enabled, UpperLeft.X, UpperLeft.Y, LowerLeft.X, LowerLeft.Y, UpperRight.X, UpperRight.Y, LowerRight.X, LowerRight.Y);
    }
}
