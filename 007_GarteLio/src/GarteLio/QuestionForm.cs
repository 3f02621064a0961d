/*
 * Shows a modal WinForms prompt with a question label, a prefilled text box and OK/Cancel buttons;
 * GetAnswer returns the typed text on OK and null on Cancel or close, then disposes the form.
 */
using System.Windows.Forms;

namespace GarteLio
{
    public partial class QuestionForm : Form
    {
        public static string GetAnswer(string questionText, string answerText = "", string title = "")
        {
            using (QuestionForm form = new QuestionForm(questionText, answerText, title))
            {
                // Answer is read before the using block disposes the form.
                return form.ShowDialog() == DialogResult.OK ? form.Answer : null;
            }
        }

        public QuestionForm(string questionText, string answerText = "", string title = "")
        {
            InitializeComponent();
            label1.Text = questionText;
            textBox1.Text = answerText;
            Text = title;
        }

        public string Answer
        {
            get
            {
                return textBox1.Text;
            }
        }
    }
}
