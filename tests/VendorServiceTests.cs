/*
 * Checks the form's calls to the vendor service, played by a Server whose Answer gives every
 * reply. The calls are the notice fetched at start and the account-set lookup behind button1.
 */
using System.Windows.Forms;
using Xunit;
using static openChrome.Tests.Ui;

namespace openChrome.Tests
{
    public class VendorServiceTests
    {
        [Theory]
        [InlineData("今日停机维护")]
        [InlineData("")]
        [InlineData(null)]
        public void NoticeBoardShowsOnlyANotice(string notice)
        {
            // With a null notice the server is not a proxy, and the test expects no notice request
            // to reach it at all; an empty notice keeps the panel hidden.
            using (Server vendor = new Server(asProxy: notice != null))
            {
                vendor.Answer = request => notice;
                Run(new string[0], dir =>
                {
                    Form1 form = Start();
                    Assert.Equal(notice != null, vendor.Got("GET /auth.php?login=note&nType=SAASNOTE"));
                    Assert.Equal(!string.IsNullOrEmpty(notice), Field<Panel>(form, "panneMsg").Visible);
                    if (!string.IsNullOrEmpty(notice)) Assert.Equal(notice, Field<Label>(form, "labMsg").Text);
                });
            }
        }

        [Fact]
        public void AccountSetLookupRefusesBadOrExpiredReplies()
        {
            using (Server vendor = new Server(asProxy: true))
            {
                Run(new[] { "LOGINTYPE=2", "url=http://keep" }, dir =>
                {
                    Form1 form = Start();
                    // Button1 switches btnLogin into lookup mode, and clicking it again switches
                    // back.
                    Click(form, "button1");
                    Assert.Equal("获取帐套信息", Field<Button>(form, "btnLogin").Text);
                    Assert.Equal("取消", Field<Button>(form, "button1").Text);
                    vendor.Answer = request => "refused";
                    var message = AnswerMessage(DialogResult.OK);
                    Click(form, "btnLogin");
                    Assert.Equal("获取帐套信息错误refused", message());
                    // A reply split by | whose last field is -1 is refused as expired, and the
                    // stored url stays unchanged.
                    vendor.Answer = request => "http://new|织造|-1";
                    message = AnswerMessage(DialogResult.OK);
                    Click(form, "btnLogin");
                    Assert.Equal("已经到期了，不能登录", message());
                    // The lookup request carries an empty u because no user name was typed.
                    Assert.True(vendor.Got("GET /auth.php?login=weblogin&u="));
                    Assert.Equal("http://keep", new IniFile(Ini).IniReadValue("TOUCH", "url", ""));
                    Click(form, "button1");
                    Assert.Equal("登录", Field<Button>(form, "btnLogin").Text);
                });
            }
        }
    }
}
