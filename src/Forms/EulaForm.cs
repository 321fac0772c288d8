/*
 * Shows the license text in a modal Eto dialog whose result is true only when the user presses
 * Accept. The constructor loads the text from a file beside the executing assembly and keeps a
 * fallback message if the read fails. It then builds a layout with the button row above the text.
 * Accept starts disabled, and Cb_CheckedChanged turns it on once the checkbox is ticked, while
 * Cancel or closing the window gives false.
 */
using System;
using System.Reflection;
using System.IO;
using Eto.Drawing;
using Eto.Forms;

namespace ZenviNia.Forms
{
    internal class EulaForm : Dialog<bool>
    {
        public EulaForm()
        {
            Padding = new Padding(5);
            // Starts false so that closing the window without pressing a button reports no
            // acceptance.
            Result = false;

            Title = "ZenviNia EULA";
            Height = 600;
            Width = 1000;
            WindowStyle = WindowStyle.Default;
            Padding pad = new Padding(5, 10, 5, 5);
            Size size = new Size(5, 5);

            var acceptButton = new Button { Text = "Accept" };
            DefaultButton = acceptButton;
            DefaultButton.Click += (sender, e) => Close(true);
            DefaultButton.Enabled = false;

            var cancelButton = new Button { Text = "Cancel" };
            AbortButton = cancelButton;
            AbortButton.Click += (sender, e) => Close(false);

            var textArea = new TextArea() { ReadOnly = true, Text = "EULA not found, please review from https://downloads.example/eula" };
            var tableLayout = new TableLayout()
            {
                Padding = pad,
                Spacing = size,
                Rows = { new TableRow(textArea) }
            };
            try
            {
                // Any failure in these steps, such as a missing or unreadable file, lands in the
                // empty catch and leaves the fallback text showing.
                string filename = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                filename = Path.Combine(filename, "ZenviNia Pty Ltd EULA.txt");
                textArea.Text = File.ReadAllText(filename);
            }
            catch (Exception) { }
            var cb = new CheckBox() { Text = "I accept the terms in the License Agreement" };
            cb.Checked = false;
            cb.CheckedChanged += new EventHandler<EventArgs>(Cb_CheckedChanged);

            var tableLayout2 = new TableLayout()
            {
                Padding = pad,
                Spacing = size,
                Rows = { new TableRow(DefaultButton, AbortButton, cb) }
            };
            // The outer table stacks the button row first and the read-only text area second.
            TableLayout tl = new TableLayout()
            {
                Padding = new Padding(5),
                Spacing = new Size(5, 5),
                Rows = { new TableRow(tableLayout2), new TableRow(tableLayout) }
            };
            Content = tl;
        }
        private void Cb_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb != null)
            {
                if (cb.Checked.Value)
                    DefaultButton.Enabled = true;
            }
        }
        private void acceptClick(object sender, EventArgs e)
        {
            Close(true);
        }
        private void cancelClick(object sender, EventArgs e)
        {
            Close(false);
        }
    }
}
