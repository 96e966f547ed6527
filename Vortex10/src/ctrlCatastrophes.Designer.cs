namespace Vortex10
{
    partial class ctrlCatastrophes
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlCatastrophes));
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cboCats = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.fg_Severety = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label3 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txt_CatastropheNotes = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txt_ncats = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.fg_Freq = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Severety)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Freq)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(4, 12);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(189, 31);
            this.label1.TabIndex = 1;
            this.label1.Text = "Catastrophes";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 186);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(236, 17);
            this.label4.TabIndex = 5;
            this.label4.Tag = "Frequency of occurrence should be entered as a percent. Global vs Local extent defines if the catastrophe occurs in all populations synchronously.";
            this.label4.Text = "Frequency and extent of occurrence";
            // 
            // cboCats
            // 
            this.cboCats.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCats.FormattingEnabled = true;
            this.cboCats.Location = new System.Drawing.Point(11, 107);
            this.cboCats.Margin = new System.Windows.Forms.Padding(4);
            this.cboCats.Name = "cboCats";
            this.cboCats.Size = new System.Drawing.Size(331, 24);
            this.cboCats.TabIndex = 7;
            this.cboCats.Tag = "Use this dropdown list to select the catastrophe that you want to edit.";
            this.cboCats.SelectedIndexChanged += new System.EventHandler(this.cboCats_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 149);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(124, 17);
            this.label2.TabIndex = 9;
            this.label2.Tag = "Enter any short label that describes the catastrophe.";
            this.label2.Text = "Catastrophe Label";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(148, 145);
            this.txtName.Margin = new System.Windows.Forms.Padding(4);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(323, 22);
            this.txtName.TabIndex = 8;
            this.txtName.Tag = "string,empty";
            // 
            // fg_Severety
            // 
            this.fg_Severety.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_Severety.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_Severety.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.fg_Severety.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:94;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Severety.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Severety.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.fg_Severety.Location = new System.Drawing.Point(11, 374);
            this.fg_Severety.Margin = new System.Windows.Forms.Padding(4);
            this.fg_Severety.Name = "fg_Severety";
            this.fg_Severety.Rows.Count = 3;
            this.fg_Severety.Rows.DefaultSize = 22;
            this.fg_Severety.Rows.MinSize = 24;
            this.fg_Severety.Size = new System.Drawing.Size(705, 118);
            this.fg_Severety.StyleInfo = resources.GetString("fg_Severety.StyleInfo");
            this.fg_Severety.TabIndex = 11;
            this.fg_Severety.Tag = "Severity factors are applied as multipliers to the normal rates. E.g., a survival severity of 0.75 means that in catastrophe years, survival is 75% of the rate in non-catastrophe years.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 351);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(246, 17);
            this.label3.TabIndex = 10;
            this.label3.Tag = "Be careful to enter the proportion of a normal rate, NOT the extent of reduction.";
            this.label3.Text = "Severity (proportion of normal values)";
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(736, 11);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(96, 17);
            this.label9.TabIndex = 24;
            this.label9.Tag = "Enter any notes for this input section.";
            this.label9.Text = "Section Notes";
            // 
            // txt_CatastropheNotes
            // 
            this.txt_CatastropheNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_CatastropheNotes.Location = new System.Drawing.Point(739, 41);
            this.txt_CatastropheNotes.Margin = new System.Windows.Forms.Padding(4);
            this.txt_CatastropheNotes.Multiline = true;
            this.txt_CatastropheNotes.Name = "txt_CatastropheNotes";
            this.txt_CatastropheNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_CatastropheNotes.Size = new System.Drawing.Size(323, 451);
            this.txt_CatastropheNotes.TabIndex = 23;
            this.txt_CatastropheNotes.Tag = "string";
            this.txt_CatastropheNotes.TextChanged += new System.EventHandler(this.txt_CatastropheNotes_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 87);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(325, 17);
            this.label5.TabIndex = 25;
            this.label5.Tag = "Don\'t forget to go through each catastrophe in your model!";
            this.label5.Text = "Select for which catastrophe you want to set rates:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label6.Location = new System.Drawing.Point(13, 497);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.MaximumSize = new System.Drawing.Size(1000, 92);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(964, 34);
            this.label6.TabIndex = 26;
            this.label6.Tag = "Helpful hint";
            this.label6.Text = resources.GetString("label6.Text");
            // 
            // txt_ncats
            // 
            this.txt_ncats.Location = new System.Drawing.Point(251, 46);
            this.txt_ncats.Margin = new System.Windows.Forms.Padding(4);
            this.txt_ncats.Name = "txt_ncats";
            this.txt_ncats.Size = new System.Drawing.Size(75, 22);
            this.txt_ncats.TabIndex = 27;
            this.txt_ncats.Tag = "int,0";
            this.txt_ncats.TextChanged += new System.EventHandler(this.txt_ncats_TextChanged);
            this.txt_ncats.Validated += new System.EventHandler(this.txt_ncats_Validated);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(13, 54);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(214, 17);
            this.label7.TabIndex = 28;
            this.label7.Tag = "Each type of catastrophe will be implemented separately and will occur independently";
            this.label7.Text = "Number of types of catastrophes";
            // 
            // fg_Freq
            // 
            this.fg_Freq.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_Freq.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_Freq.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.fg_Freq.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:94;}\t1{Caption:\"Population 1\";Style:\"ImageAlign:CenterCenter;\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;Style:\"ImageAlign:CenterCenter;\";}\t";
            this.fg_Freq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Freq.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.fg_Freq.Location = new System.Drawing.Point(11, 212);
            this.fg_Freq.Margin = new System.Windows.Forms.Padding(4);
            this.fg_Freq.Name = "fg_Freq";
            this.fg_Freq.Rows.Count = 3;
            this.fg_Freq.Rows.DefaultSize = 22;
            this.fg_Freq.Rows.MinSize = 24;
            this.fg_Freq.Size = new System.Drawing.Size(705, 121);
            this.fg_Freq.StyleInfo = resources.GetString("fg_Freq.StyleInfo");
            this.fg_Freq.TabIndex = 9;
            this.fg_Freq.Tag = "Frequency of occurrence should be entered as a percent. Global vs Local extent defines if the catastrophe occurs in all populations synchronously.";
            this.fg_Freq.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_ValidateEdit);
            // 
            // ctrlCatastrophes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.txt_ncats);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txt_CatastropheNotes);
            this.Controls.Add(this.fg_Severety);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.cboCats);
            this.Controls.Add(this.fg_Freq);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctrlCatastrophes";
            this.Size = new System.Drawing.Size(1067, 578);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Severety)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Freq)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cboCats;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtName;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Severety;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txt_CatastropheNotes;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txt_ncats;
        private System.Windows.Forms.Label label7;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Freq;
    }
}
