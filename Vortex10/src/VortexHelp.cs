using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Vortex10Help
{
    /// <summary>
    /// Shows the help file VortexHelp.html (beside the program) in a window: the topics on the
    /// left, the chosen topic's text on the right. Each topic is an h2 element whose id is the
    /// topic name, followed by its text.
    /// </summary>
    public class VortexHelp : Form
    {
        private ListBox lstTopics = new ListBox();
        private TextBox txtTopic = new TextBox();
        private List<string> ids = new List<string>();
        private List<string> texts = new List<string>();

        public VortexHelp()
        {
            Text = "Vortex10 Help";
            Width = 760;
            Height = 480;
            lstTopics.Dock = DockStyle.Left;
            lstTopics.Width = 220;
            txtTopic.Dock = DockStyle.Fill;
            txtTopic.Multiline = true;
            txtTopic.ReadOnly = true;
            txtTopic.ScrollBars = ScrollBars.Vertical;
            Controls.Add(txtTopic);
            Controls.Add(lstTopics);

            string html = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VortexHelp.html"));
            foreach (Match m in Regex.Matches(html, "<h2 id=\"(\\w+)\">(.*?)</h2>(.*?)(?=<h2|</body>)", RegexOptions.Singleline))
            {
                ids.Add(m.Groups[1].Value);
                lstTopics.Items.Add(WebUtility.HtmlDecode(m.Groups[2].Value));
                string body = Regex.Replace(m.Groups[3].Value, "</p>|<br\\s*/?>|</li>", "\r\n");
                body = Regex.Replace(Regex.Replace(body, "<[^>]*>", ""), "[ \t\r]*\n[ \t\r\n]*", "\r\n");
                texts.Add(WebUtility.HtmlDecode(m.Groups[2].Value).ToUpper() + "\r\n\r\n" + WebUtility.HtmlDecode(body).Trim());
            }
            lstTopics.SelectedIndexChanged += delegate { txtTopic.Text = texts[lstTopics.SelectedIndex]; };
            ActiveControl = lstTopics;
        }

        /// <summary>
        /// Opens the help window at the topic; an unknown topic opens the table of contents.
        /// </summary>
        public static void LaunchHelp(string topic)
        {
            VortexHelp help = new VortexHelp();
            int i = help.ids.IndexOf(topic);
            help.lstTopics.SelectedIndex = i < 0 ? help.ids.IndexOf("TableContents") : i;
            help.Show();
        }
    }
}
