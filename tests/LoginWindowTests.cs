using System.IO;
using System.Windows.Forms;
using Xunit;
using static openChrome.Tests.Ui;

namespace openChrome.Tests
{
    public class LoginWindowTests
    {
        [Theory]
        [InlineData("1", "btnReg", "button1")]
        [InlineData("2", "button1", "btnReg")]
        public void StartShowsTheSettingsOfTouchIni(string loginType, string shown, string hidden)
        {
            Run(new[] { "appname=织造", "username=zhang", "password=p1", "isChecked=True", "LOGINTYPE=" + loginType }, dir =>
            {
                Form1 form = Start();
                Assert.Equal("织造>>>登录", Field<GroupBox>(form, "groupBox1").Text);
                Assert.Equal("zhang", Field<TextBox>(form, "txtUsercode").Text);
                Assert.Equal("p1", Field<TextBox>(form, "txtPass").Text);
                Assert.True(Field<CheckBox>(form, "checkBox1").Checked);
                Assert.True(Field<Button>(form, shown).Visible);
                Assert.False(Field<Button>(form, hidden).Visible);
            });
        }
    }
}
