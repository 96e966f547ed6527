using System;
using System.Windows.Forms;

namespace CALLAREL
{
    /// <summary>
    /// The acknowledgements and the call to support conservation (Help menu).
    /// </summary>
    public class frmCALLAREL2 : Form
    {
        /// <param name="showSupport">When true, the call to support conservation is shown above
        /// the acknowledgements.</param>
        public frmCALLAREL2(bool showSupport)
        {
            // The title and the first paragraph both follow showSupport; the acknowledgements are
            // always shown.
            Text = showSupport ? "Support Conservation" : "Acknowledgements";
            ClientSize = new System.Drawing.Size(440, 220);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Label lbl = new Label { Left = 10, Top = 10, Width = 420, Height = 160, Name = "lblText" };
            // The support paragraph ends with a blank line so the acknowledgements start a new
            // paragraph.
            lbl.Text = (showSupport ? "This program is offered to help conserve wildlife populations. If it helps your work, " +
                "please support the field projects and organisations that protect the species you study, and share " +
                "your results with the people who manage them.\r\n\r\n" : "") +
                "Acknowledgements: the program rests on the work of the many biologists, population managers and " +
                "programmers who tested its models, reported its faults and shared their data.";
            // Enter and the OK button close the dialog through DialogResult, with no click
            // handler.
            Button btnOK = new Button { Text = "OK", Left = 355, Top = 184, Width = 75, DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { lbl, btnOK });
            AcceptButton = btnOK;
        }
    }
}
