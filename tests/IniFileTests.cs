/*
 * Checks IniFile against a temporary file. Section and key names match regardless of case, values
 * are trimmed, and the default comes back only when the file, section or key is missing, not for
 * an empty value. Writes keep comments, blank lines and other sections, and they replace a key in
 * place.
 */
using System.IO;
using Xunit;

namespace openChrome.Tests
{
    public class IniFileTests
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test has its own file.
        /// </summary>
        readonly string path = Path.GetTempFileName();

        [Fact]
        public void ReadGivesTheDefaultOnlyWhereFileSectionOrKeyIsMissing()
        {
            File.Delete(path);
            IniFile ini = new IniFile(path);
            Assert.Equal("d", ini.IniReadValue("TOUCH", "url", "d"));
            File.WriteAllLines(path, new[] { "[other]", "url=x", "[Touch]", " URL = http://a ", "empty=" });
            Assert.Equal("http://a", ini.IniReadValue("TOUCH", "url", "d"));
            Assert.Equal("", ini.IniReadValue("touch", "EMPTY", "d"));
            Assert.Equal("d", ini.IniReadValue("TOUCH", "machineid", "d"));
            Assert.Equal("d", ini.IniReadValue("none", "url", "d"));
        }

        [Fact]
        public void WriteAddsFileSectionAndKeyAndKeepsOtherLines()
        {
            File.Delete(path);
            IniFile ini = new IniFile(path);
            ini.IniWriteValue("TOUCH", "APPNAME", "a");
            File.AppendAllLines(path, new[] { "; note", "", "[other]", "appname=o" });
            ini.IniWriteValue("touch", "appname", "b");
            ini.IniWriteValue("TOUCH", "url", "u");
            ini.IniWriteValue("new", "k", "v");
            // A new key lands after its section's last non-blank line, ahead of the blank line,
            // and a new section goes at the end.
            Assert.Equal(new[] { "[TOUCH]", "appname=b", "; note", "url=u", "", "[other]", "appname=o", "[new]", "k=v" }, File.ReadAllLines(path));
            Assert.Equal("b", new IniFile(path).IniReadValue("TOUCH", "APPNAME", ""));
        }
    }
}
