using System;
using System.Windows.Forms;
using vortex10lib;

namespace V10FunctionEditor
{
    /// <summary>
    /// Edits a formula (kept without its leading "=" in sfunc) and tests it with the scenario's
    /// own testEvaluator, showing its value for the default test values of the variables. When
    /// the text is not written back (editable false), the editor only closes.
    /// </summary>
    public class V10FunctionEditForm : Form
    {
        private TextBox txtFunc = new TextBox();
        private Label lblResult = new Label();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();
        private Scenario scene;

        public string sfunc = "";

        public V10FunctionEditForm()
        {
            Text = "Function Editor";
            ClientSize = new System.Drawing.Size(560, 200);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "=", Left = 10, Top = 14, Width = 14 });
            txtFunc.SetBounds(26, 10, 524, 60);
            txtFunc.Name = "txtFunc";
            txtFunc.Multiline = true;
            Button btnTest = new Button { Text = "Test", Left = 10, Top = 80, Width = 75, Name = "btnTest" };
            btnTest.Click += delegate { TestFunction(); };
            lblResult.SetBounds(95, 84, 455, 70);
            lblResult.Name = "lblResult";
            btnOK.SetBounds(390, 164, 75, 26);
            btnOK.Text = "OK";
            btnOK.Name = "btnOK";
            // TrimStart drops every leading '=': "==a+1" is stored as "a+1".
            btnOK.Click += delegate { sfunc = txtFunc.Text.Trim().TrimStart('='); DialogResult = DialogResult.OK; };
            btnCancel.SetBounds(475, 164, 75, 26);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { txtFunc, btnTest, lblResult, btnOK, btnCancel });
            CancelButton = btnCancel;
        }

        public void loadFunEditor(string function, Scenario scene, bool editable)
        {
            this.scene = scene;
            sfunc = function;
            txtFunc.Text = function;
            // Read-only use keeps a single button, relabelled Close.
            if (!editable)
            {
                btnCancel.Visible = false;
                btnOK.Text = "Close";
            }
        }

        private void TestFunction()
        {
            // The evaluator gets the text with exactly one leading "=", whatever the user typed.
            object o = scene.translateObject("=" + txtFunc.Text.Trim().TrimStart('='));
            int test = scene.testEvaluator(o);
            // testEvaluator gives 1 for a valid formula and 0 for something that is no formula.
            // Any other value is an evaluation failure.
            if (test == 1)
                lblResult.Text = "The formula is valid. With the default test values of the variables it gives " + scene.GetObjVal(o).ToString("0.####") + ".";
            else if (test == 0)
                lblResult.Text = o is double ? "A constant: " + ((double)o).ToString() : "Not a formula that can be tested here.";
            else
            {
                lblResult.Text = "The formula cannot be evaluated." + (scene.vpj.v10Error != "OK" ? " " + scene.vpj.v10Error : "");
                // The error is reset to "OK" so it is not reported again by a later test or by
                // other code.
                scene.vpj.v10Error = "OK";
            }
        }
    }
}
