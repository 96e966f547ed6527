using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using vortex10lib;

namespace Vortex10
{
    public partial class ctrlDispersal : UserControl, InputPageControl
    {
        Scenario Scene;
        InputPage Ip;

        public ctrlDispersal(Scenario scene)
        {
            InitializeComponent();
            Scene = scene;
            // Row r and column c (both from 1) hold the rate from population r to population c;
            // the hidden last column binds every row to the scenario's disperse[,] matrix.
            fg_Disperse.Rows.Count = scene.nPops + 1;
            fg_Disperse.Cols.Count = scene.nPops + 2;
            fg_Disperse.Cols[fg_Disperse.Cols.Count - 1].Visible = false;
            for (int p = 1; p <= scene.nPops; p++)
            {
                fg_Disperse[0, p] = "To " + scene.pops[p - 1].name;
                fg_Disperse[p, 0] = "From " + scene.pops[p - 1].name;
                fg_Disperse[p, fg_Disperse.Cols.Count - 1] = "disperse[,]|fun,0,100";
            }
            Ip = new InputPage(this, scene);
            Ip.GetVals();
        }

        public bool UpdateVPJ()
        {
            // updateDispersal runs only when SetVals returns true; its error text is shown and
            // then reset to "OK".
            if (Ip.SetVals() && !Scene.updateDispersal())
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
    }
}
