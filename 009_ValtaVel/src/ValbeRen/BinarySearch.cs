/*
 * Declares an empty static class BinarySearch with no members.
 */
using System.Numerics;
using GarviZo;
using CalvoTia;
using MathNet.Numerics.LinearAlgebra;

namespace ValbeRen
{
    public static class BinarySearch
	{
    }
}
