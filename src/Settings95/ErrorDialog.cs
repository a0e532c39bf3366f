/*
 * Builds a modal error window in code: a read-only scrolling text box with the exception details,
 * a notice at the top and an OK/Cancel row at the bottom. Each button carries a DialogResult, so a
 * click closes a ShowDialog call with that result and the caller acts on it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Settings95
{
    /// <summary>
    /// Shows an exception's type, message and stack; OK quits the program, Cancel goes on.
    /// </summary>
    class ErrorDialog : Form
    {
        public ErrorDialog(Exception ex)
        {
            Text = "Settings95 - Error";
            ClientSize = new Size(480, 280);
            StartPosition = FormStartPosition.CenterScreen;

            TextBox text = new TextBox();
            text.Multiline = true;
            text.ReadOnly = true;
            text.ScrollBars = ScrollBars.Both;
            text.Dock = DockStyle.Fill;
            // An exception that was never thrown has a null StackTrace, which the concatenation
            // turns into nothing after the line break.
            text.Text = ex.GetType().FullName + ": " + ex.Message + Environment.NewLine + ex.StackTrace;

            Label label = new Label();
            label.Text = "An error has occurred. OK quits the program, Cancel goes on.";
            label.Dock = DockStyle.Top;

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 32;
            // Right-to-left flow puts the first control added, Cancel, at the far right with OK to
            // its left.
            buttons.Controls.AddRange(new Control[] { cancel, ok });

            // The Fill box comes first in the collection, so it is docked last and takes only the
            // space the label and button row leave.
            Controls.AddRange(new Control[] { text, label, buttons });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
