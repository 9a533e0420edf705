using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace openChrome
{
    /// <summary>
    /// 读写 ini 配置文件。Every call reads or writes the file itself, so instances on the same path
    /// see each other's writes. Sections and keys match without regard to case.
    /// </summary>
    public class IniFile
    {
        private static readonly object fileLock = new object();
        private readonly string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// The key's value in the section, or defaultValue where the file, the section or the key
        /// is missing.
        /// </summary>
        public string IniReadValue(string section, string key, string defaultValue)
        {
            lock (fileLock)
            {
                if (!File.Exists(path))
                {
                    return defaultValue;
                }
                List<string> lines = new List<string>(File.ReadAllLines(path));
                int index = FindKey(lines, section, key, out _);
                return index < 0 ? defaultValue : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
            }
        }

        /// <summary>
        /// Sets the key, adding the file, the section or the key where missing. Every other line
        /// is kept as it is.
        /// </summary>
        public void IniWriteValue(string section, string key, string value)
        {
            lock (fileLock)
            {
                List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
                string line = key + "=" + value;
                int end;
                int index = FindKey(lines, section, key, out end);
                if (index >= 0)
                {
                    lines[index] = line;
                }
                else if (end >= 0)
                {
                    lines.Insert(end, line);
                }
                else
                {
                    lines.Add("[" + section + "]");
                    lines.Add(line);
                }
                File.WriteAllLines(path, lines);
            }
        }

        /// <summary>
        /// The line of the key in the section, or -1. end is the line after the section's last
        /// non-empty line, or -1 when the section is missing.
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key, out int end)
        {
            end = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                    {
                        end = i + 1;
                    }
                }
                else if (inSection && line != "")
                {
                    end = i + 1;
                    int eq = line.IndexOf('=');
                    if (eq >= 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 读取网页内容: the body of a GET through the default proxy, or "" on any failure.
        /// </summary>
        public string readurl(string url)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    return client.DownloadString(url);
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
