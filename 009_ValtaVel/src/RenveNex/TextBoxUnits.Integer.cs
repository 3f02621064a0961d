namespace RenveNex
{
    public partial class TextBoxUnits
    {
        /// <summary>
        /// The box's text as a whole number (a pixel count, say); 0 when it holds none.
        /// </summary>
        public int IntegerValue
        {
            get { return int.TryParse(Text, out int value) ? value : 0; }
            set { Text = value.ToString(); }
        }
    }
}
