/*
 * Modal list of scenarios shown under a prompt. The first scenario is preselected when the list is
 * not empty. OK, Enter or a double-click close the form with DialogResult.OK, and the caller then
 * reads SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using vortex10lib;

namespace Vortex10
{
    /// <summary>
    /// Lists the scenarios under a prompt; SelectedItem is the chosen one.
    /// </summary>
    public class frmPicker : Form
    {
        private ListBox lstItems = new ListBox();

        /// <summary>
        /// Returns the Scenario object itself, typed as object, so the caller has to cast it. It is
        /// null when the list was empty, because nothing can be selected then.
        /// </summary>
        public object SelectedItem { get { return lstItems.SelectedItem; } }

        public frmPicker(string prompt, List<Scenario> items)
        {
            Text = "Select";
            ClientSize = new System.Drawing.Size(360, 280);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = prompt, Left = 10, Top = 10, Width = 340 });
            lstItems.SetBounds(10, 32, 340, 200);
            lstItems.Name = "lstItems";
            foreach (Scenario s in items) lstItems.Items.Add(s);
            if (items.Count > 0) lstItems.SelectedIndex = 0;
            Button btnOK = new Button { Text = "OK", Left = 190, Top = 244, Width = 75, DialogResult = DialogResult.OK };
            lstItems.DoubleClick += delegate { btnOK.PerformClick(); };
            Button btnCancel = new Button { Text = "Cancel", Left = 275, Top = 244, Width = 75, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { lstItems, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
