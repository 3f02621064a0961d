using System;
using System.Drawing;

namespace GarviZo
{
    public partial class Measurement
    {
        /// <summary>
        /// The colour a rating is shown in: ratings are named after their colours (an unknown name
        /// gives an empty colour).
        /// </summary>
        public static Color RatingToColor(Enum rating)
        {
            return Color.FromName(rating.ToString());
        }
    }
}
