/*
 * Drives modal dialogs from the test thread. Answer starts a Windows Forms timer and then calls
 * show(), whose modal loop dispatches the timer's ticks. Each tick looks for the modal form with
 * the caption, hands it to the check callback and clicks the named button. AllButtons finds
 * buttons at any nesting depth. The tests assert on the returned DialogResult and on what check
 * recorded.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Navi.Base.Control;
using Xunit;

namespace pcNaviOne.Tests.NaviBase
{
    public class ControlTests
    {
        /// <summary>
        /// Answers the modal form titled caption, shown by show(), from a timer on the test thread:
        /// check sees the form, then the button with the given text is clicked.
        /// </summary>
        internal static DialogResult Answer(string caption, string button, Func<DialogResult> show, Action<Form> check = null)
        {
            int ticks = 0;
            // The Forms timer ticks on the thread running the message loop, here the modal loop
            // inside show(), so the handler may touch the form directly.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Text == caption);
                    if (f == null)
                    {
                        // 50 ticks of 100 ms is about five seconds. After that every modal form is
                        // closed so show() returns and the test fails instead of hanging.
                        if (++ticks > 50)
                        {
                            timer.Stop();
                            foreach (Form m in Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToList())
                                m.Close();
                        }
                        return;
                    }
                    // Stopping first keeps a later tick from acting on the form again while it
                    // closes.
                    timer.Stop();
                    check?.Invoke(f);
                    Button b = AllButtons(f).FirstOrDefault(x => x.Text == button);
                    if (b != null)
                        b.PerformClick();
                    else
                        f.Close();
                };
                timer.Start();
                return show();
            }
        }

        /// <summary>
        /// Controls holds only direct children, so recursion is needed to reach buttons inside
        /// panels. Order is depth-first.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<Button> AllButtons(System.Windows.Forms.Control c)
        {
            foreach (System.Windows.Forms.Control child in c.Controls)
            {
                if (child is Button)
                    yield return (Button)child;
                foreach (Button b in AllButtons(child))
                    yield return b;
            }
        }

        [Theory]
        [InlineData(" 登 录", DialogResult.Yes)]
        [InlineData(" 取 消", DialogResult.No)]
        public void MessageBoxReturnsTheAnsweredButtonAndShowsTheGivenCaptions(string button, DialogResult expected)
        {
            string[] captions = null;
            // The two captions passed to Show map to Yes and No. Clicking " 登 录" must give Yes and
            // " 取 消" must give No.
            DialogResult result = Answer("登录", button,
                () => CLDMessageBox.Show("您尚未登录", "登录", MessageBoxButtons.YesNo, MessageBoxIcon.Question, " 登 录", " 取 消"),
                f => captions = AllButtons(f).Select(b => b.Text).OrderBy(t => t).ToArray());
            Assert.Equal(expected, result);
            // Both sides are sorted, so the assert checks which captions appear, not their layout
            // order.
            Assert.Equal(new[] { " 取 消", " 登 录" }.OrderBy(t => t), captions);
        }

        [Fact]
        public void MessageBoxOkIsOnTopAndInTheTaskbarForAMinimizedMainWindow()
        {
            bool topAndTaskbar = false;
            // The check records TopMost and ShowInTaskbar as one flag, so either being false fails
            // the test.
            DialogResult result = Answer("提示", "是",
                () => OBDAREXMessageBoxOk.Shows(true, false, 0, "正在升级中，是否取消", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question),
                f => topAndTaskbar = f.TopMost && f.ShowInTaskbar);
            Assert.Equal(DialogResult.Yes, result);
            Assert.True(topAndTaskbar);
        }
    }
}
