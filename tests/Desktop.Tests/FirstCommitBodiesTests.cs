using System.Linq;
using System.Windows.Forms;
using CalvoTia;
using GarteLio;
using Xunit;

namespace Desktop.Tests
{
    public class FirstCommitBodiesTests
    {
        [Fact]
        public void SettingAListItemToItsOwnValueRecordsNoStep()
        {
            History history = new History();
            StateTrackingList<int> list = new StateTrackingList<int>(history);
            list.Add(4);

            list.StartTransaction();
            list[0] = 4;
            list.EndTransaction();
            Assert.Equal(1, history.HistoryPosition);

            list.StartTransaction();
            list[0] = 5;
            list.EndTransaction();
            Assert.Equal(2, history.HistoryPosition);
        }

        [Fact]
        public void QuestionFormGivesTheAnswerOnlyWhenAccepted()
        {
            Timer timer = new Timer { Interval = 50 };
            bool accept = true;
            timer.Tick += (s, e) =>
            {
                QuestionForm open = Application.OpenForms.OfType<QuestionForm>().FirstOrDefault();
                if (open == null) return;
                ((IButtonControl)(accept ? open.AcceptButton : open.CancelButton)).PerformClick();
            };
            timer.Start();
            Assert.Equal("Slab 7", QuestionForm.GetAnswer("Name?", "Slab 7", "Rename"));
            accept = false;
            Assert.Null(QuestionForm.GetAnswer("Name?", "Slab 7"));
            timer.Dispose();
        }

        [Fact]
        public void TemplateNamesTakeTheWheelTintsInTurnAndKeepThem()
        {
            System.Drawing.Color first = TemplateColoringDictionary.GetColor("tint test A");
            System.Drawing.Color second = TemplateColoringDictionary.GetColor("tint test B");
            Assert.NotEqual(first, second);
            Assert.Equal(first, TemplateColoringDictionary.GetColor("tint test A"));
            Assert.Equal(255, second.A);
        }
    }
}
