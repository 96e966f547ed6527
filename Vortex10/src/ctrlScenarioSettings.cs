using System;
using System.ComponentModel;
using System.Windows.Forms;
using vortex10lib;

namespace Vortex10
{
    public partial class ctrlScenarioSettings : UserControl, InputPageControl
    {
        Scenario Scene;
        InputPage Ip;

        public ctrlScenarioSettings(Scenario scene)
        {
            InitializeComponent();
            Scene = scene;
            Ip = new InputPage(this, scene);
            Ip.GetVals();
            txt_ExtDefN.Enabled = radio_ExtDefFunc.Checked;
        }

        public bool UpdateVPJ()
        {
            // updateScenarioSettings runs only when SetVals returns true; its error text is shown
            // and then reset to "OK".
            if (Ip.SetVals() && !Scene.updateScenarioSettings())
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

        private void radio_ExtDefFunc_CheckedChanged(object sender, EventArgs e)
        {
            txt_ExtDefN.Enabled = radio_ExtDefFunc.Checked;
        }
    }
}
