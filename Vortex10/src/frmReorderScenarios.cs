/*
 * Lets the user move one scenario at a time up or down within a project. The list box only mirrors
 * the names in vpj.scenes. It is rebuilt from the project when the form opens and after every
 * successful move, so the order shown comes from the project rather than from the list. The moved
 * scenario stays selected, so repeated clicks keep moving the same one.
 */
using System;
using System.Windows.Forms;
using vortex10lib;

namespace Vortex10
{
    /// <summary>
    /// Moves the chosen scenario up or down in the project through v10Project.moveScenario.
    /// </summary>
    public class frmReorderScenarios : Form
    {
        private ListBox lstScenes = new ListBox();
        private v10Project vpj;

        public frmReorderScenarios(v10Project vpj)
        {
            this.vpj = vpj;
            Text = "Reorder Scenarios";
            ClientSize = new System.Drawing.Size(360, 250);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            lstScenes.SetBounds(10, 10, 250, 230);
            lstScenes.Name = "lstScenes";
            Button btnUp = new Button { Text = "Move up", Left = 270, Top = 10, Width = 80, Name = "btnUp" };
            btnUp.Click += delegate { MoveScene(-1); };
            Button btnDown = new Button { Text = "Move down", Left = 270, Top = 44, Width = 80, Name = "btnDown" };
            btnDown.Click += delegate { MoveScene(1); };
            Button btnClose = new Button { Text = "Close", Left = 270, Top = 215, Width = 80, DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { lstScenes, btnUp, btnDown, btnClose });
            CancelButton = btnClose;
            ShowScenes(0);
        }

        void ShowScenes(int selected)
        {
            lstScenes.Items.Clear();
            for (int i = 0; i < vpj.nscenes; i++) lstScenes.Items.Add(vpj.scenes[i].name);
            lstScenes.SelectedIndex = selected;
        }

        void MoveScene(int step)
        {
            int i = lstScenes.SelectedIndex;
            // Moves past either end are ignored. With three scenarios, Move up on the first (0 -
            // 1) or Move down on the third (2 + 1 = 3) does nothing. If moveScenario refuses, the
            // library's error text is shown and then reset to "OK".
            if (i < 0 || i + step < 0 || i + step >= vpj.nscenes) return;
            if (vpj.moveScenario(i, i + step)) ShowScenes(i + step);
            else { MessageBox.Show(vpj.v10Error, "Error"); vpj.v10Error = "OK"; }
        }
    }
}
