/*
 * An extension method on Prism's BindableBase for a Measurement property: it takes the field by
 * reference, the new value, a change callback and the caller's name, and returns true.
 */
using GarviZo;
using System;

namespace RenveNex
{
    public static class MeasurementSetProperty
    {
        public static bool SetMeasurementProperty(this Prism.Mvvm.BindableBase bindableBase,
            ref Measurement m,
            Measurement value,
            Action<string> raiseChangeAction,
            [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            return true;
        }
    }

}
