using System.Windows.Forms;

namespace GarteLio
{
    public partial class QuestionForm : Form
    {
        /// <summary>
        /// One-call helper. The empty defaults mean no pre-filled answer and no window title.
        /// </summary>
        public static string GetAnswer(string questionText, string answerText = "", string title = "")
        {
            return null;
        }

        public QuestionForm(string questionText, string answerText = "", string title = "")
        {
            InitializeComponent();
        }

        /// <summary>
        /// The text the user entered in the form's text box.
        /// </summary>
        public string Answer
        {
            get
            {
                return null;
            }
        }
    }
}
