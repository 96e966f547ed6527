using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using vortex10lib;

namespace Vortex10
{
    public partial class ctrlReproductiveSystem : UserControl, InputPageControl
    {
        Scenario Scene;
        InputPage Ip;

        public ctrlReproductiveSystem(Scenario scene)
        {
            InitializeComponent();
            Scene = scene;
            // Column 0 holds the row labels, columns 1 to nPops the populations, and the last,
            // hidden column the binding spec. frmMain's function editor reads rows 2 to 5.
            fg_Repro.Cols.Count = scene.nPops + 2;
            fg_Repro.Cols[fg_Repro.Cols.Count - 1].Visible = false;
            for (int p = 1; p <= scene.nPops; p++)
                fg_Repro[0, p] = scene.pops[p - 1].name;
            fg_Repro.Rows.Count = 6;
            fg_Repro[1, 0] = "Density dependent reproduction"; fg_Repro[1, fg_Repro.Cols.Count - 1] = "DDRepro|bool";
            fg_Repro[2, 0] = "% breeding at low density (P0)"; fg_Repro[2, fg_Repro.Cols.Count - 1] = "DDP0|fun,0,100";
            fg_Repro[3, 0] = "% breeding at carrying capacity (PK)"; fg_Repro[3, fg_Repro.Cols.Count - 1] = "DDPK|fun,0,100";
            fg_Repro[4, 0] = "Allee parameter (A)"; fg_Repro[4, fg_Repro.Cols.Count - 1] = "DDAllee|fun,0";
            fg_Repro[5, 0] = "Steepness parameter (B)"; fg_Repro[5, fg_Repro.Cols.Count - 1] = "DDSlope|fun,0";
            Ip = new InputPage(this, scene);
            Ip.GetVals();
            radio_CheckedChanged(null, null);
        }

        public bool UpdateVPJ()
        {
            // updateReproductiveSystem runs only when SetVals returns true; its error text is
            // shown and then reset to "OK".
            if (Ip.SetVals() && !Scene.updateReproductiveSystem())
            {
                MessageBox.Show(Scene.vpj.v10Error, "Error");
                Scene.vpj.v10Error = "OK";
                return false;
            }
            return true;
        }

        private void txt_Validating(object sender, CancelEventArgs e)
        {
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateTextBox((TextBox)sender);
        }

        private void fg_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateFlexGrid((C1FlexGrid)sender, e.Row);
        }

        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            // A hermaphroditic system has no males, so the male ages and the sex ratio do not apply.
            txt_mba.Enabled = txt_mmaxba.Enabled = txt_sexratio.Enabled = !radio_Hermaphroditic.Checked;
        }
    }
}
