// Stand-in for TextMeshPro (TMPro), written for this project from the game's calls.
// Parsing: every "<…>" is a rich-text tag and is not visible; "<link=id>" or "<link="id">" opens a link and
// "</link>" closes it. A "<" without a closing ">" is visible text.
using System.Collections.Generic;
using System.Text;

namespace TMPro
{
    /// <summary>What a text shows: its visible characters and its links.</summary>
    public class TMP_TextInfo
    {
        public TMP_Text textComponent;

        /// <summary>Number of visible characters (tags stripped).</summary>
        public int characterCount;

        public int linkCount;
        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];

        internal string parsedText = "";

        internal static TMP_TextInfo Parse(TMP_Text component, string source)
        {
            TMP_TextInfo info = new TMP_TextInfo();
            info.textComponent = component;
            StringBuilder visible = new StringBuilder();
            List<TMP_LinkInfo> links = new List<TMP_LinkInfo>();
            string openId = null;
            int openStart = 0;

            int i = 0;
            while (i < source.Length)
            {
                char c = source[i];
                int close = c == '<' ? source.IndexOf('>', i + 1) : -1;
                if (close < 0)
                {
                    visible.Append(c);
                    i++;
                    continue;
                }

                string tag = source.Substring(i + 1, close - i - 1).Trim();
                i = close + 1;
                if (tag.StartsWith("link=") || tag.StartsWith("link ="))
                {
                    string id = tag.Substring(tag.IndexOf('=') + 1).Trim();
                    if (id.Length >= 2 && (id[0] == '"' || id[0] == '\'') && id[id.Length - 1] == id[0])
                        id = id.Substring(1, id.Length - 2);
                    if (openId != null)
                        links.Add(MakeLink(component, openId, visible, openStart));
                    openId = id;
                    openStart = visible.Length;
                }
                else if (tag == "/link" && openId != null)
                {
                    links.Add(MakeLink(component, openId, visible, openStart));
                    openId = null;
                }
            }
            if (openId != null)
                links.Add(MakeLink(component, openId, visible, openStart));

            info.parsedText = visible.ToString();
            info.characterCount = visible.Length;
            info.linkInfo = links.ToArray();
            info.linkCount = links.Count;
            return info;
        }

        private static TMP_LinkInfo MakeLink(TMP_Text component, string id, StringBuilder visible, int start)
        {
            return new TMP_LinkInfo(component, id, visible.ToString(start, visible.Length - start), start);
        }
    }
}
