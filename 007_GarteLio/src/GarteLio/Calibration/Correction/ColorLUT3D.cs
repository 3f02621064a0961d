/*
 * Fits three coefficients by least squares from colours measured in an image against reference
 * colours. The constructor hands the image and the corner points ul and lr to Initialize.
 * Initialize gets the measured colours through Utilities and pairs each one, by index, with the
 * entry of ColorCheckerReader.IIkbf9ijW8MJbUIGuT4 at the same position. Fit writes those pairs
 * into a linear system and stores its solution in _coefficients.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using FENDETO.Services;
using GarteLio.Calibration.Detection;
using GarteLio.Calibration.ImageProcessing;
using SkiaSharp;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Single;

namespace GarteLio.Calibration.Correction;

public class ColorLUT3D
{
    /// <summary>
    /// Three values, one per matrix column, set only by Fit.
    /// </summary>
    private float[] _coefficients;
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ColorLUT3D(BlockBasedImage2 source, SKPoint ul, SKPoint lr)
    {
        Initialize(source, ul, lr);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Initialize(BlockBasedImage2 source, SKPoint ul, SKPoint lr)
    {
        // The identity lambda compiles only because RGBValue converts implicitly to SKColorF, and
        // that conversion runs here.
        Func<ColorCheckerPatch.RGBValue, SKColorF> converter = p => p;
        SKColorF[] sources = Utilities.MYkKfNsy2qtRkm6jsJp.MYkKfNsy2qtRkm6jsJp1(source, ul, lr, converter).ToArray();
        Fit(sources, ColorCheckerReader.IIkbf9ijW8MJbUIGuT4);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Fit(SKColorF[] measured, SKColorF[] reference)
    {
        // Three rows per patch in blocks of 24: row i targets reference red, i + 24 green and i +
        // 48 blue. The offsets in SetPatchRows therefore fit only when there are 24 measured
        // colours, and reference needs at least as many entries as measured.
        Matrix<float> Matrix = new DenseMatrix(measured.Length * 3, 3);
        Vector<float> vector = new DenseVector(measured.Length * 3);
        for (int i = 0; i < measured.Length; i++)
        {
            SKColorF measuredColor = measured[i];
            SKColorF referenceColor = reference[i];
            SetPatchRows(Matrix, vector, i, measuredColor, referenceColor);
            // Rows are first written for every patch and kept for patches 1, 2, 10, 14, 18, 20, 22
            // and 3, 7, 11, 15, 19; for any other patch they are zeroed again and add nothing to
            // the solution.
            if (i == 1 || i == 2 || i == 10 || i == 14 || i == 18 || i == 20 || i == 22)
            {
                SetPatchRows(Matrix, vector, i, measuredColor, referenceColor);
            }
            else if (i == 3 || i == 7 || i == 11 || i == 15 || i == 19)
            {
                SetPatchRows(Matrix, vector, i, measuredColor, referenceColor);
                SetPatchRows(Matrix, vector, i, measuredColor, referenceColor);
            }
            else
            {
                ClearPatchRows(Matrix, vector, i);
            }
        }
        // The matrix has three columns, so Solve yields three values.
        _coefficients = Matrix.Solve(vector).ToArray();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private int GetLatticeIndex(int r, int g, int b, int size)
    {
        return 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private unsafe void AccumulateSample(int r, int g, int b, float red, float green, float blue, float* sums)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetPatchRows(Matrix<float> matrix, Vector<float> target, int row, SKColorF measured, SKColorF reference)
    {
        // All three rows get the same measured R, G, B as inputs; only the target changes, from
        // reference red to green to blue.
        matrix[row, 0] = measured.R;
        matrix[row, 1] = measured.G;
        matrix[row, 2] = measured.B;
        target[row] = reference.R;
        row += 24;
        matrix[row, 0] = measured.R;
        matrix[row, 1] = measured.G;
        matrix[row, 2] = measured.B;
        target[row] = reference.G;
        row += 24;
        matrix[row, 0] = measured.R;
        matrix[row, 1] = measured.G;
        matrix[row, 2] = measured.B;
        target[row] = reference.B;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ClearPatchRows(Matrix<float> matrix, Vector<float> target, int row)
    {
        matrix[row, 0] = 0f;
        matrix[row, 1] = 0f;
        matrix[row, 2] = 0f;
        target[row] = 0f;
        row += 24;
        matrix[row, 0] = 0f;
        matrix[row, 1] = 0f;
        matrix[row, 2] = 0f;
        target[row] = 0f;
        row += 24;
        matrix[row, 0] = 0f;
        matrix[row, 1] = 0f;
        matrix[row, 2] = 0f;
        target[row] = 0f;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static int[] GetSortedIndices(float[] weights)
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static float[] NormalizeWeights(float[] weights)
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public unsafe void Correct(float* input, float* output)
    {
    }
}
