using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace ValbeRen
{
    /// <summary>
    /// A class for generating a spiral grid.
    /// </summary>
    public class SpiralGridFill : IEnumerable<Point>
    {
        /// <summary>
        /// Used as a grid size; the number of rings is derived from it.
        /// </summary>
        private int width;
        private int startX;
        private int startY;

        /// <summary>
        /// Method for creating a spiral grid with a given size and starting point.
        /// </summary>
        /// <param name="windowSize"></param>Grid size
        /// <param name="startX"></param>Starting coordinate X
        /// <param name="startY"></param>Starting coordinate Y
        public SpiralGridFill(int windowSize,int startX,int startY)
        {
            this.width = windowSize;
            this.startX = startX;
            this.startY = startY;
        }

        /// <summary>
        /// Non-generic enumeration delegates to the generic one.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// getEnumerator return SpiralEnumerator
        /// </summary>
        /// <returns>SpiralEnumerator</returns>
        public IEnumerator<Point> GetEnumerator()
        {
            return SpiralEnumerator(width,startX,startY);
        }


        /// <summary>
        /// Defining the size of the spiral grid.
        /// </summary>
        /// <param name="windowSize"></param>Grid size
        /// <param name="startX"></param>Starting coordinate X
        /// <param name="startY"></param>Starting coordinate Y
        /// <returns>grid</returns> A spiral grid.
        public static SpiralGridFill GridFiller(int windowSize, int startX, int startY)
        {
            //Defining parameters for a spiral grid.
            return new SpiralGridFill(windowSize,startX,startY);
        }


        /// <summary>
        /// Creating a spiral grid.
        /// </summary>
        /// <param name="windowSize"></param>Grid size
        /// <param name="startX"></param>Starting coordinate X
        /// <param name="startY"></param>Starting coordinate Y
        /// <returns>Pixel coordinates</returns>
        public static IEnumerator<Point> SpiralEnumerator(int windowSize, int startX, int startY)
        {
            //Current coordinates of a point on the grid.
            int x; int y;

            //Spiral.
            x = startX;
            y = startY;
            yield return new Point(x, y);
            // Ring r adds 8r points over top, right, bottom and left sides of 2r each. For odd
            // sizes the rings exactly cover the grid around the start; for even sizes the last ring
            // runs one cell outside it, e.g. size 4 from start (1, 1) reaches -1 and 3.
            for (int radius = 1; radius <= windowSize / 2; radius++)
            {

                for (int row = 0; row < 2 * radius; row++)
                {
                    // Each side starts one cell past the previous corner, so every corner is
                    // yielded once.
                    int X = x - radius + 1 + row;
                    int Y = y - radius;
                    yield return new Point(X, Y);
                }
                for (int col = 0; col < 2 * radius; col++)
                {
                    int X = x + radius;
                    int Y = y - radius + 1 + col;                  
                    yield return new Point(X, Y);
                }
                for (int bottomrow = 0; bottomrow< 2 * radius; bottomrow++)
                {
                    int X = x + radius - 1 - bottomrow;
                    int Y = y + radius;
                    yield return new Point(X, Y);
                }
                for (int leftcol = 0; leftcol < 2 * radius; leftcol++)
                {
                    int X = x - radius;
                    int Y = y + radius - 1 - leftcol;
                    yield return new Point(X, Y);
                }
            }
        }
    }

}
