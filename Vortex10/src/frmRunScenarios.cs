/*
 * Collects which scenarios to run and how the run pauses. All the project's scenarios are listed
 * and ticked at the start, a single click toggles a tick, and the pause choice starts at no
 * pausing. IncludeScenes and Stepwise are filled only when Run is pressed, so after Cancel they
 * keep their initial empty list and 0.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using vortex10lib;

namespace Vortex10
{
    /// <summary>
    /// Ticks the scenarios to run (IncludeScenes holds their indexes) and the pause mode
    /// (Stepwise: 0 no pausing, 1 pause after each iteration, 2 pause after each year).
    /// </summary>
    public class frmRunScenarios : Form
    {
        private CheckedListBox chkScenes = new CheckedListBox();
        private ComboBox cboStep = new ComboBox();

        public List<int> IncludeScenes = new List<int>();
        public int Stepwise;

        public frmRunScenarios(v10Project vpj)
        {
            Text = "Run Scenarios";
            ClientSize = new System.Drawing.Size(360, 330);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "Scenarios to run:", Left = 10, Top = 10, Width = 300 });
            chkScenes.SetBounds(10, 32, 340, 200);
            chkScenes.Name = "chkScenes";
            chkScenes.CheckOnClick = true;
            for (int i = 0; i < vpj.nscenes; i++) chkScenes.Items.Add(vpj.scenes[i].name, true);
            cboStep.SetBounds(10, 245, 340, 22);
            cboStep.Name = "cboStep";
            cboStep.DropDownStyle = ComboBoxStyle.DropDownList;
            cboStep.Items.AddRange(new object[] { "Run without pausing", "Pause after each iteration", "Pause after each year" });
            cboStep.SelectedIndex = 0;
            Button btnOK = new Button { Text = "Run", Left = 190, Top = 292, Width = 75, Name = "btnOK" };
            btnOK.Click += delegate
            {
                IncludeScenes.Clear();
                // CheckedIndices gives positions in the list. These match scenario indexes in
                // vpj.scenes because the items were added in that order, so unticking the second
                // of three scenarios gives 0 and 2. Run is accepted with nothing ticked, which
                // leaves the list empty.
                foreach (int i in chkScenes.CheckedIndices) IncludeScenes.Add(i);
                // The combo items are in the order 0, 1, 2 that Stepwise uses, and the list is
                // drop-down only, so the index is always one of those three.
                Stepwise = cboStep.SelectedIndex;
                DialogResult = DialogResult.OK;
            };
            Button btnCancel = new Button { Text = "Cancel", Left = 275, Top = 292, Width = 75, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { chkScenes, cboStep, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
