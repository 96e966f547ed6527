using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using vortex10lib;

namespace Vortex10
{
    public partial class ctrlGenetics : UserControl, InputPageControl
    {
        Scenario Scene;
        InputPage Ip;

        public ctrlGenetics(Scenario scene)
        {
            InitializeComponent();
            Scene = scene;
            // Column 0 holds the row labels, columns 1 to nPops the populations, and the last,
            // hidden column the population field each row binds to.
            fg_GM.Cols.Count = scene.nPops + 2;
            fg_GM.Cols[fg_GM.Cols.Count - 1].Visible = false;
            for (int p = 1; p <= scene.nPops; p++)
                fg_GM[0, p] = scene.pops[p - 1].name;
            string[,] rows = {
                { "Apply management if (function)", "GMcriteria|fun" },
                { "Pairs set to maintain K", "maintainK|bool" },
                { "Avoid inbreeding", "avoidI|bool" },
                { "Maximum inbreeding F of a pair", "avoidinbr|fun,0,1" },
                { "Pair by mean kinship", "MKpair|bool" },
                { "Static mean kinships (else dynamic)", "MKstatic|bool" },
                { "Initial kinships", "setKin|fun,0,1" },
                { "Maximum number of mates", "maxnmates|fun,0" },
                { "Probability a pair is accepted", "matefunc|fun,0,1" },
                { "Tries to find a mate", "matetries|int,1" },
                { "Probability a pair splits each year", "mateSplit|fun,0,1" } };
            fg_GM.Rows.Count = rows.GetLength(0) + 1;
            for (int r = 0; r < rows.GetLength(0); r++)
            {
                fg_GM[r + 1, 0] = rows[r, 0];
                fg_GM[r + 1, fg_GM.Cols.Count - 1] = rows[r, 1];
            }
            Ip = new InputPage(this, scene);
            Ip.GetVals();
            txt_afreqfile.Enabled = chk_readFreqFile.Checked;
            txt_studfile.Enabled = chk_studbookAppend.Enabled = chk_useStudbook.Checked;
        }

        public bool UpdateVPJ()
        {
            // updateGeneticManagement runs only when SetVals returns true; its error text is
            // shown and then reset to "OK".
            if (Ip.SetVals() && !Scene.updateGeneticManagement())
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

        private void chk_CheckedChanged(object sender, EventArgs e)
        {
            txt_afreqfile.Enabled = chk_readFreqFile.Checked;
            txt_studfile.Enabled = chk_studbookAppend.Enabled = chk_useStudbook.Checked;
        }
    }
}
