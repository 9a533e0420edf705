/*
 * Checks how the login window handles its settings: what Start shows from them, what the settings
 * panel writes back, the remember box, clearing the Cache folder and the exit prompt. Message
 * boxes are answered by AnswerMessage, which is set up before the action that raises them. The
 * function it returns is called afterwards to get the text the box showed.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using static openChrome.Tests.Ui;

namespace openChrome.Tests
{
    public class LoginWindowTests
    {
        /// <summary>
        /// Type 1 shows btnReg and hides button1; type 2 does the reverse.
        /// </summary>
        [Theory]
        [InlineData("1", "btnReg", "button1")]
        [InlineData("2", "button1", "btnReg")]
        public void StartShowsTheSettingsOfTouchIni(string loginType, string shown, string hidden)
        {
            Run(new[] { "appname=织造", "username=zhang", "password=p1", "isChecked=True", "LOGINTYPE=" + loginType }, dir =>
            {
                Form1 form = Start();
                // The title is the appname followed by >>>登录.
                Assert.Equal("织造>>>登录", Field<GroupBox>(form, "groupBox1").Text);
                Assert.Equal("zhang", Field<TextBox>(form, "txtUsercode").Text);
                Assert.Equal("p1", Field<TextBox>(form, "txtPass").Text);
                Assert.True(Field<CheckBox>(form, "checkBox1").Checked);
                Assert.True(Field<Button>(form, shown).Visible);
                Assert.False(Field<Button>(form, hidden).Visible);
            });
        }

        [Fact]
        public void SaveWritesTheSettingsAndTheNextStartShowsThem()
        {
            Run(new[] { "url=http://old" }, dir =>
            {
                Form1 form = Start();
                Click(form, "button2");
                Assert.True(Field<Panel>(form, "setPanel").Visible);
                Field<ComboBox>(form, "BARCODECOM").Text = "COM7";
                Field<TextBox>(form, "machineid").Text = "m9";
                Field<TextBox>(form, "url").Text = "http://new";
                Click(form, "setBut");
                Assert.False(Field<Panel>(form, "setPanel").Visible);
                // The saved file holds exactly these lines in this order, with chencom, mabiaocom,
                // printtime and an empty redirect written from the panel's own values, although
                // only url was given.
                Assert.Equal(new[] { "[TOUCH]", "url=http://new", "BARCODECOM=COM7", "chencom=COM2", "mabiaocom=COM3", "machineid=m9", "printtime=10", "redirect=" }, File.ReadAllLines(Ini));
                Form1 next = Start();
                Assert.Equal("COM7", Field<ComboBox>(next, "BARCODECOM").Text);
                Assert.Equal("m9", Field<TextBox>(next, "machineid").Text);
                Assert.Equal("http://new", Field<TextBox>(next, "url").Text);
            });
        }

        [Fact]
        public void RememberWritesIsChecked()
        {
            Run(new string[0], dir =>
            {
                Form1 form = Start();
                // Toggling the box writes isChecked as True or False at once, without the save
                // button.
                Field<CheckBox>(form, "checkBox1").Checked = true;
                Assert.Equal("True", new IniFile(Ini).IniReadValue("TOUCH", "isChecked", ""));
                Field<CheckBox>(form, "checkBox1").Checked = false;
                Assert.Equal("False", new IniFile(Ini).IniReadValue("TOUCH", "isChecked", ""));
            });
        }

        [Fact]
        public void ClearCacheDeletesTheCacheFolderOrSaysThereIsNone()
        {
            Run(new string[0], dir =>
            {
                Form1 form = Start();
                Click(form, "button2");
                // A nested folder makes sure the whole Cache tree is removed, not just an empty
                // folder.
                Directory.CreateDirectory(Path.Combine(dir, "Cache", "data"));
                var message = AnswerMessage(DialogResult.OK);
                Click(form, "button3");
                Assert.Equal("清除缓存成功！", message());
                Assert.False(Directory.Exists(Path.Combine(dir, "Cache")));
                // Clearing the cache also closes the settings panel, so it is reopened before the
                // second try.
                Assert.False(Field<Panel>(form, "setPanel").Visible);
                Click(form, "button2");
                message = AnswerMessage(DialogResult.OK);
                Click(form, "button3");
                // With no Cache folder left, the second click reports that instead of failing.
                Assert.Equal("没有缓存cache目录！", message());
            });
        }

        [Fact]
        public void CancelOnClosingKeepsTheWindow()
        {
            Run(new string[0], dir =>
            {
                Form1 form = Start();
                // Cancelling the exit prompt keeps the form open and undisposed.
                var message = AnswerMessage(DialogResult.Cancel);
                form.Close();
                Assert.Equal("确定要退出系统嘛？", message());
                Assert.True(form.Visible);
                Assert.False(form.IsDisposed);
            });
        }
    }
}
