/*
 * Modal prompt for one numeric value. When OK is pressed, the trimmed text is checked against the
 * type and the optional bounds. The form closes with DialogResult.OK only if that check passes;
 * otherwise a red message below the box says what is wanted and the form stays open. After
 * ShowDialog returns OK, the caller reads the text through GetValue. Cancel closes without any
 * check.
 */
using System;
using System.Windows.Forms;

namespace Vortex10
{
    /// <summary>
    /// Asks for one value of the given type ("int" or "double") within min and max (an empty
    /// bound is no bound). OK closes only on a valid value, which GetValue then holds.
    /// </summary>
    public class frmGetValue : Form
    {
        private TextBox txtValue = new TextBox();
        private Label lblError = new Label();
        private string type, min, max;

        public string GetValue { get { return txtValue.Text.Trim(); } }

        public frmGetValue(string title, string prompt, string defaultValue, string type, string min, string max)
        {
            // Lowercased so that "Int" or "INT" also picks the integer check; any other type text
            // is checked as a double.
            this.type = type.ToLower();
            this.min = min;
            this.max = max;
            Text = title;
            ClientSize = new System.Drawing.Size(380, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = prompt, Left = 10, Top = 10, Width = 360, Height = 32 });
            txtValue.SetBounds(10, 46, 150, 22);
            txtValue.Name = "txtValue";
            txtValue.Text = defaultValue;
            lblError.SetBounds(10, 74, 360, 20);
            lblError.Name = "lblError";
            lblError.ForeColor = System.Drawing.Color.Red;
            Button btnOK = new Button { Text = "OK", Left = 210, Top = 104, Width = 75, Name = "btnOK" };
            // The message follows the type and the bounds given. With type "int", min "1" and max
            // "10" it reads "Please enter an integer from 1 to 10."; with both bounds empty it is
            // just "Please enter a number.".
            btnOK.Click += delegate
            {
                if (ValueOK()) DialogResult = DialogResult.OK;
                else lblError.Text = "Please enter " + (this.type == "int" ? "an integer" : "a number") +
                    (min != "" ? " from " + min : "") + (max != "" ? " to " + max : "") + ".";
            };
            Button btnCancel = new Button { Text = "Cancel", Left = 295, Top = 104, Width = 75, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { txtValue, lblError, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        bool ValueOK()
        {
            if (type == "int" ? !NormeVia.IsInt(GetValue) : !NormeVia.IsDouble(GetValue)) return false;
            double v = Convert.ToDouble(GetValue);
            return (min == "" || v >= Convert.ToDouble(min)) && (max == "" || v <= Convert.ToDouble(max));
        }
    }
}
