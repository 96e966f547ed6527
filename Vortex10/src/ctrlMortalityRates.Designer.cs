using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using vortex10lib;

namespace Vortex10
{
    partial class ctrlMortalityRates : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlMortalityRates));
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnCopyFtoM = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.txt_MortalityNotes = new System.Windows.Forms.TextBox();
            this.fg_Male = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_Female = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.chk_delayMort0 = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Male)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Female)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(4, 6);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(211, 31);
            this.label1.TabIndex = 1;
            this.label1.Text = "Mortality Rates";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 45);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(165, 17);
            this.label3.TabIndex = 3;
            this.label3.Tag = "Enter annual mortality rates: be sure to enter as percents.";
            this.label3.Text = "Mortality of females as %";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 273);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(153, 17);
            this.label4.TabIndex = 5;
            this.label4.Tag = "Enter annual mortality rates: be sure to enter as percents.";
            this.label4.Text = "Mortality of males as %";
            // 
            // btnCopyFtoM
            // 
            this.btnCopyFtoM.Location = new System.Drawing.Point(256, 265);
            this.btnCopyFtoM.Margin = new System.Windows.Forms.Padding(4);
            this.btnCopyFtoM.Name = "btnCopyFtoM";
            this.btnCopyFtoM.Size = new System.Drawing.Size(181, 27);
            this.btnCopyFtoM.TabIndex = 5;
            this.btnCopyFtoM.Tag = "A short-cut to save time re-typing values, but after you click you can then edit " +
                "any values that should not be the same as for females.";
            this.btnCopyFtoM.Text = "Copy values from females";
            this.btnCopyFtoM.UseVisualStyleBackColor = true;
            this.btnCopyFtoM.Click += new System.EventHandler(this.btnCopyFtoM_Click);
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(672, 27);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(96, 17);
            this.label9.TabIndex = 24;
            this.label9.Tag = "Enter any notes for this input section.";
            this.label9.Text = "Section Notes";
            // 
            // txt_MortalityNotes
            // 
            this.txt_MortalityNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_MortalityNotes.Location = new System.Drawing.Point(691, 54);
            this.txt_MortalityNotes.Margin = new System.Windows.Forms.Padding(4);
            this.txt_MortalityNotes.Multiline = true;
            this.txt_MortalityNotes.Name = "txt_MortalityNotes";
            this.txt_MortalityNotes.ScrollBars = ScrollBars.Vertical;
            this.txt_MortalityNotes.Size = new System.Drawing.Size(302, 442);
            this.txt_MortalityNotes.TabIndex = 23;
            this.txt_MortalityNotes.Tag = "string";
            //
            // fg_Male
            //
            this.fg_Male.AllowDragging = (C1.Win.C1FlexGrid.AllowDraggingEnum)(C1.Win.C1FlexGrid.AllowDraggingEnum.None);
            this.fg_Male.AllowSorting = (C1.Win.C1FlexGrid.AllowSortingEnum)(C1.Win.C1FlexGrid.AllowSortingEnum.None);
            this.fg_Male.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:205;}\t1{Caption:\"Population 1\";Style:\"TextAlign:Gen" +
    "eralCenter;\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False" +
    ";Style:\"TextAlign:GeneralCenter;\";}\t";
            this.fg_Male.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Male.HighLight = (C1.Win.C1FlexGrid.HighLightEnum)(C1.Win.C1FlexGrid.HighLightEnum.WithFocus);
            this.fg_Male.Location = new System.Drawing.Point(4, 300);
            this.fg_Male.Margin = new System.Windows.Forms.Padding(4);
            this.fg_Male.Name = "fg_Male";
            this.fg_Male.Rows.Count = 5;
            this.fg_Male.Rows.DefaultSize = 22;
            this.fg_Male.Rows.MinSize = 20;
            this.fg_Male.Size = new System.Drawing.Size(679, 196);
            this.fg_Male.StyleInfo = resources.GetString("fg_Male.StyleInfo");
            this.fg_Male.TabIndex = 6;
            this.fg_Male.Tag = "Enter annual mortality rates: be sure to enter as percents.";
            this.fg_Male.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_ValidateEdit);
            // 
            // fg_Female
            // 
            this.fg_Female.AllowDragging = (C1.Win.C1FlexGrid.AllowDraggingEnum)(C1.Win.C1FlexGrid.AllowDraggingEnum.None);
            this.fg_Female.AllowResizing = (C1.Win.C1FlexGrid.AllowResizingEnum)((C1.Win.C1FlexGrid.AllowResizingEnum.Columns | C1.Win.C1FlexGrid.AllowResizingEnum.Both));
            this.fg_Female.AllowSorting = (C1.Win.C1FlexGrid.AllowSortingEnum)(C1.Win.C1FlexGrid.AllowSortingEnum.None);
            this.fg_Female.ColumnInfo = resources.GetString("fg_Female.ColumnInfo");
            this.fg_Female.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Female.HighLight = (C1.Win.C1FlexGrid.HighLightEnum)(C1.Win.C1FlexGrid.HighLightEnum.WithFocus);
            this.fg_Female.Location = new System.Drawing.Point(4, 65);
            this.fg_Female.Margin = new System.Windows.Forms.Padding(4);
            this.fg_Female.Name = "fg_Female";
            this.fg_Female.Rows.Count = 5;
            this.fg_Female.Rows.DefaultSize = 22;
            this.fg_Female.Rows.MinSize = 20;
            this.fg_Female.Size = new System.Drawing.Size(679, 190);
            this.fg_Female.StyleInfo = resources.GetString("fg_Female.StyleInfo");
            this.fg_Female.TabIndex = 0;
            this.fg_Female.Tag = "Enter annual mortality rates: be sure to enter as percents.";
            this.fg_Female.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_ValidateEdit);
            // 
            // chk_delayMort0
            // 
            this.chk_delayMort0.AutoSize = true;
            this.chk_delayMort0.Location = new System.Drawing.Point(4, 504);
            this.chk_delayMort0.Margin = new System.Windows.Forms.Padding(4);
            this.chk_delayMort0.Name = "chk_delayMort0";
            this.chk_delayMort0.Size = new System.Drawing.Size(521, 21);
            this.chk_delayMort0.TabIndex = 25;
            this.chk_delayMort0.Tag = resources.GetString("chk_delayMort0.Tag");
            this.chk_delayMort0.Text = "Delay 1st year mortality until all annual mortality is done (rather than in Breed" +
    ")";
            this.chk_delayMort0.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label2.Location = new System.Drawing.Point(29, 529);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.MaximumSize = new System.Drawing.Size(650, 105);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(649, 51);
            this.label2.TabIndex = 26;
            this.label2.Tag = "Helpful hint";
            this.label2.Text = resources.GetString("label2.Text");
            // 
            // ctrlMortalityRates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.chk_delayMort0);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txt_MortalityNotes);
            this.Controls.Add(this.btnCopyFtoM);
            this.Controls.Add(this.fg_Male);
            this.Controls.Add(this.fg_Female);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctrlMortalityRates";
            this.Size = new System.Drawing.Size(1004, 605);
            this.Resize += new System.EventHandler(this.ctrlMortalityRates_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Male)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Female)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Label label1;
        private Label label3;
        private Label label4;
        private Button btnCopyFtoM;
        private Label label9;
        private TextBox txt_MortalityNotes;
        private C1FlexGrid fg_Male;
        private C1FlexGrid fg_Female;
        private CheckBox chk_delayMort0;
        private Label label2;
    }
}
