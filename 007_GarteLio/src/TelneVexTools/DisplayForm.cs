using TelneVex;

namespace TelneVexTools
{
    /// <summary>
    /// Where the tool lists show their instructions: the status line of the form their tools were
    /// made on.
    /// </summary>
    internal class DisplayForm
    {
        public static DisplayForm FormInstance { get; } = new DisplayForm();

        public TelneVexForm Form { get; set; }

        /// <summary>
        /// Null clears the instructions.
        /// </summary>
        public void SetInstructions(string text)
        {
            Form?.SetStatusText(text ?? string.Empty);
        }
    }
}
