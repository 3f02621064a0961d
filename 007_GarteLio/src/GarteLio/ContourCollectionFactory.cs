/*
 * Reads a DXF file into a list of contours, optionally merges them into one contour, and wraps the
 * result in a new ContourCollection. Build does not use the dispatcher or the errors container it
 * is given.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using FenreLor;
using QuantumBitDesigns.Core;
using Extension = QuantumBitDesigns.Core.Extension;
using Random = System.Random;

namespace GarteLio;

public static partial class ContourCollectionFactory
{
    public static ContourCollection Build(string dxfFileName, bool combineContours,
        Dispatcher dispatcher, Prism.Mvvm.ErrorsContainer<string> errorsContainer)
    {
        var source = ReadFile(dxfFileName);

        Trace.Assert(source.Count > 0, string.Format("There should be at least one contour in {0}", dxfFileName));

        // The assert reports an empty file, but execution continues past it, so Build returns null
        // and callers must check for that.
        if (source.Count == 0)
            return null;

        if (combineContours)
        {
            var contour = Extension.CombineContours(source);

            // If merging yields null, the separate contours are kept unchanged.
            if (contour != null)
            {
                source.Clear();

                source.Add(contour);
            }
        }
        return new ContourCollection(new ObservableList<Contour>(source));
    }

    private sealed class ContourInspector
    {
        internal void Inspect(Contour contour)
        {
        }
    }
}
