/*
 * A WinForms page for editing a Scenario's species inputs: inbreeding depression, EV correlations,
 * a Beta-sampling toggle and section notes. An InputPage loads the values into the controls on
 * construction and writes them back in UpdateVPJ, which then asks the scenario to apply them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using vortex10lib;

namespace Vortex10
{
	public class ctrlSpeciesDescription : UserControl, InputPageControl
	{
		private Scenario Scene;

		private InputPage Ip;

		private IContainer components = null;

		private Label label1;

		private Label label3;

		private TextBox txt_lethalEquiv;

		private TextBox txt_lethals;

		private Label label4;

		private TextBox txt_evpopcorrfunc;

		private Label label5;

		private CheckBox chk_InbrDepr;

		private Label label9;

		private TextBox txt_SpeciesNotes;

		private Label label2;

		private TextBox txt_EVldcorrfunc;

		private Label label6;

		private CheckBox chk_usingBeta;

		public ctrlSpeciesDescription(Scenario scene)
		{
			InitializeComponent();
			Scene = scene;
			Ip = new InputPage(this, scene);
			Ip.GetVals();
			// The among-population correlation is editable only when the scenario has more than
			// one population.
			label5.Enabled = (txt_evpopcorrfunc.Enabled = scene.nPops > 1);
			txt_lethals.Enabled = (txt_lethalEquiv.Enabled = chk_InbrDepr.Checked);
			if (scene.vpj.VLite)
			{
				chk_usingBeta.Visible = false;
				txt_evpopcorrfunc.Visible = false;
				txt_EVldcorrfunc.Visible = false;
				txt_lethals.Visible = false;
				label5.Visible = (label6.Visible = (label4.Visible = false));
			}
		}

		public bool UpdateVPJ()
		{
			// If SetVals returns false, updateSpeciesDescription is skipped and true is still
			// returned.
			if (Ip.SetVals() && !Scene.updateSpeciesDescription())
			{
				MessageBox.Show(Scene.vpj.v10Error, "Error");
				// Resets the shared error text after showing it.
				Scene.vpj.v10Error = "OK";
				return false;
			}
			return true;
		}

		private void txt_Validating(object sender, CancelEventArgs e)
		{
			// A failed check cancels the focus change and sets badValue; a passing one clears it.
			Scene.vpj.badValue = (e.Cancel = !InputPage.ValidateTextBox((TextBox)sender));
		}

		/// <summary>
		/// Mirrors the constructor: lethal fields are editable only while inbreeding depression is
		/// checked.
		/// </summary>
		private void chkInbreedingDepression_CheckedChanged(object sender, EventArgs e)
		{
			txt_lethals.Enabled = (txt_lethalEquiv.Enabled = chk_InbrDepr.Checked);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ctrlSpeciesDescription));
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.txt_lethalEquiv = new System.Windows.Forms.TextBox();
			this.txt_lethals = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txt_evpopcorrfunc = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.chk_InbrDepr = new System.Windows.Forms.CheckBox();
			this.label9 = new System.Windows.Forms.Label();
			this.txt_SpeciesNotes = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txt_EVldcorrfunc = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.chk_usingBeta = new System.Windows.Forms.CheckBox();
			base.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75f, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
			this.label1.Location = new System.Drawing.Point(4, 12);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(274, 31);
			this.label1.TabIndex = 1;
			this.label1.Text = "Species Description";
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(65, 117);
			this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(115, 16);
			this.label3.TabIndex = 3;
			this.label3.Tag = "This is a measure of the severity of the impact of inbreeding depression on reproduction. (Typical values would be 2 to 12.)";
			this.label3.Text = "Lethal equivalents";
			this.txt_lethalEquiv.Location = new System.Drawing.Point(320, 113);
			this.txt_lethalEquiv.Margin = new System.Windows.Forms.Padding(4);
			this.txt_lethalEquiv.Name = "txt_lethalEquiv";
			this.txt_lethalEquiv.Size = new System.Drawing.Size(255, 22);
			this.txt_lethalEquiv.TabIndex = 1;
			this.txt_lethalEquiv.Tag = "fun,0";
			this.txt_lethalEquiv.Validating += new System.ComponentModel.CancelEventHandler(txt_Validating);
			this.txt_lethals.Location = new System.Drawing.Point(320, 145);
			this.txt_lethals.Margin = new System.Windows.Forms.Padding(4);
			this.txt_lethals.Name = "txt_lethals";
			this.txt_lethals.Size = new System.Drawing.Size(255, 22);
			this.txt_lethals.TabIndex = 2;
			this.txt_lethals.Tag = "fun,0,100";
			this.txt_lethals.Validating += new System.ComponentModel.CancelEventHandler(txt_Validating);
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(65, 149);
			this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(233, 16);
			this.label4.TabIndex = 5;
			this.label4.Tag = "Recessive lethals can be removed by selection during the simulation. The percent not due to recessive lethals is modeled as an effect of heterozygote advantage. ";
			this.label4.Text = "Percent due to recessive lethal alleles";
			this.txt_evpopcorrfunc.Location = new System.Drawing.Point(336, 352);
			this.txt_evpopcorrfunc.Margin = new System.Windows.Forms.Padding(4);
			this.txt_evpopcorrfunc.Name = "txt_evpopcorrfunc";
			this.txt_evpopcorrfunc.Size = new System.Drawing.Size(255, 22);
			this.txt_evpopcorrfunc.TabIndex = 4;
			this.txt_evpopcorrfunc.Tag = "fun,0.00,1.00";
			this.txt_evpopcorrfunc.Validating += new System.ComponentModel.CancelEventHandler(txt_Validating);
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(7, 356);
			this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(209, 16);
			this.label5.TabIndex = 7;
			this.label5.Tag = "Enter a correlation to specify the extent to which populations are subjected to synchronous environmental variation in reproduction and survival rates.";
			this.label5.Text = "EV correlation among populations";
			this.chk_InbrDepr.AutoSize = true;
			this.chk_InbrDepr.Location = new System.Drawing.Point(11, 75);
			this.chk_InbrDepr.Margin = new System.Windows.Forms.Padding(4);
			this.chk_InbrDepr.Name = "chk_InbrDepr";
			this.chk_InbrDepr.Size = new System.Drawing.Size(164, 20);
			this.chk_InbrDepr.TabIndex = 0;
			this.chk_InbrDepr.Tag = "Uncheck this box if you do not want inbred individuals to have reduced 1st year survival.";
			this.chk_InbrDepr.Text = "Inbreeding depression";
			this.chk_InbrDepr.UseVisualStyleBackColor = true;
			this.chk_InbrDepr.CheckedChanged += new System.EventHandler(chkInbreedingDepression_CheckedChanged);
			this.label9.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(661, 23);
			this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(91, 16);
			this.label9.TabIndex = 24;
			this.label9.Tag = "Enter any notes for this input section.";
			this.label9.Text = "Section Notes";
			this.txt_SpeciesNotes.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txt_SpeciesNotes.Location = new System.Drawing.Point(665, 54);
			this.txt_SpeciesNotes.Margin = new System.Windows.Forms.Padding(4);
			this.txt_SpeciesNotes.Multiline = true;
			this.txt_SpeciesNotes.Name = "txt_SpeciesNotes";
			this.txt_SpeciesNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txt_SpeciesNotes.Size = new System.Drawing.Size(391, 338);
			this.txt_SpeciesNotes.TabIndex = 23;
			this.txt_SpeciesNotes.Tag = "string";
			this.label2.AutoSize = true;
			this.label2.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.label2.Location = new System.Drawing.Point(40, 185);
			this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label2.MaximumSize = new System.Drawing.Size(600, 105);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(599, 80);
			this.label2.TabIndex = 25;
			this.label2.Tag = "Helpful hint";
			this.label2.Text = resources.GetString("label2.Text");
			this.txt_EVldcorrfunc.Location = new System.Drawing.Point(336, 313);
			this.txt_EVldcorrfunc.Margin = new System.Windows.Forms.Padding(4);
			this.txt_EVldcorrfunc.Name = "txt_EVldcorrfunc";
			this.txt_EVldcorrfunc.Size = new System.Drawing.Size(255, 22);
			this.txt_EVldcorrfunc.TabIndex = 26;
			this.txt_EVldcorrfunc.Tag = "fun,-1.00,1.00";
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(7, 316);
			this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(298, 16);
			this.label6.TabIndex = 27;
			this.label6.Tag = "Enter a correlation to specify the extent to which environmental variation in reproduction and survival rates are synchronized.";
			this.label6.Text = "EV correlation between reproduction and survival";
			this.chk_usingBeta.AutoSize = true;
			this.chk_usingBeta.Checked = true;
			this.chk_usingBeta.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chk_usingBeta.Location = new System.Drawing.Point(10, 396);
			this.chk_usingBeta.Margin = new System.Windows.Forms.Padding(4);
			this.chk_usingBeta.Name = "chk_usingBeta";
			this.chk_usingBeta.Size = new System.Drawing.Size(425, 20);
			this.chk_usingBeta.TabIndex = 40;
			this.chk_usingBeta.Tag = "Binomial sampling might be faster, but is a discrete distribution (rather than continuous). It will usually produce very similar (if not exact) results.";
			this.chk_usingBeta.Text = "Un-check to sample EV from binomial distributions, rather than Beta";
			this.chk_usingBeta.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.AutoScroll = true;
			this.BackColor = System.Drawing.Color.White;
			base.Controls.Add(this.chk_usingBeta);
			base.Controls.Add(this.txt_EVldcorrfunc);
			base.Controls.Add(this.label6);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label9);
			base.Controls.Add(this.txt_SpeciesNotes);
			base.Controls.Add(this.chk_InbrDepr);
			base.Controls.Add(this.txt_evpopcorrfunc);
			base.Controls.Add(this.label5);
			base.Controls.Add(this.txt_lethals);
			base.Controls.Add(this.label4);
			base.Controls.Add(this.txt_lethalEquiv);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.label1);
			base.Margin = new System.Windows.Forms.Padding(4);
			base.Name = "ctrlSpeciesDescription";
			base.Size = new System.Drawing.Size(1067, 435);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
