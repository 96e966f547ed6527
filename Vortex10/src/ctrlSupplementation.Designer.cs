namespace Vortex10
{
    partial class ctrlSupplementation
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlSupplementation));
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.fg_Supp = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_Female = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_Male = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_translocateRelSurv = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chk_translocateFlag = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txt_SupplementationNotes = new System.Windows.Forms.TextBox();
            this.txt_translocateCriteria = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_translocateIf = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Supp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Female)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Male)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, -1);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(232, 31);
            this.label1.TabIndex = 1;
            this.label1.Text = "Supplementation";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 309);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(316, 16);
            this.label4.TabIndex = 5;
            this.label4.Text = "Number of females of each age to be supplemented";
            // 
            // fg_Supp
            // 
            this.fg_Supp.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_Supp.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_Supp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fg_Supp.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:221;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False" +
    ";Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Supp.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fg_Supp.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fg_Supp.ColumnPickerInfo.ShowToolButton = false;
            this.fg_Supp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Supp.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.fg_Supp.Location = new System.Drawing.Point(12, 113);
            this.fg_Supp.Margin = new System.Windows.Forms.Padding(4);
            this.fg_Supp.Name = "fg_Supp";
            this.fg_Supp.Rows.Count = 6;
            this.fg_Supp.Rows.DefaultSize = 22;
            this.fg_Supp.Rows.MinSize = 20;
            this.fg_Supp.Size = new System.Drawing.Size(539, 192);
            this.fg_Supp.StyleInfo = resources.GetString("fg_Supp.StyleInfo");
            this.fg_Supp.TabIndex = 0;
            this.fg_Supp.Tag = "Specify the years and conditions under which supplementation will occur.";
            this.fg_Supp.UseCompatibleTextRendering = false;
            this.fg_Supp.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_ValidateEdit);
            this.fg_Supp.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Supp_CellChecked);
            // 
            // fg_Female
            // 
            this.fg_Female.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_Female.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_Female.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fg_Female.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:224;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False" +
    ";Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Female.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fg_Female.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fg_Female.ColumnPickerInfo.ShowToolButton = false;
            this.fg_Female.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Female.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.fg_Female.Location = new System.Drawing.Point(11, 329);
            this.fg_Female.Margin = new System.Windows.Forms.Padding(4);
            this.fg_Female.Name = "fg_Female";
            this.fg_Female.Rows.Count = 5;
            this.fg_Female.Rows.DefaultSize = 22;
            this.fg_Female.Rows.MinSize = 20;
            this.fg_Female.Size = new System.Drawing.Size(539, 166);
            this.fg_Female.StyleInfo = resources.GetString("fg_Female.StyleInfo");
            this.fg_Female.TabIndex = 6;
            this.fg_Female.Tag = "Except if the Translocation option is selected, supplements are assumed to be unr" +
    "elated to all other individuals. ";
            this.fg_Female.UseCompatibleTextRendering = false;
            this.fg_Female.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_ValidateEdit);
            // 
            // fg_Male
            // 
            this.fg_Male.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_Male.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_Male.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fg_Male.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:218;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False" +
    ";Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Male.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fg_Male.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fg_Male.ColumnPickerInfo.ShowToolButton = false;
            this.fg_Male.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Male.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.fg_Male.Location = new System.Drawing.Point(10, 519);
            this.fg_Male.Margin = new System.Windows.Forms.Padding(4);
            this.fg_Male.Name = "fg_Male";
            this.fg_Male.Rows.Count = 5;
            this.fg_Male.Rows.DefaultSize = 22;
            this.fg_Male.Rows.MinSize = 20;
            this.fg_Male.Size = new System.Drawing.Size(539, 170);
            this.fg_Male.StyleInfo = resources.GetString("fg_Male.StyleInfo");
            this.fg_Male.TabIndex = 8;
            this.fg_Male.Tag = "Except if the Translocation option is selected, supplements are assumed to be unr" +
    "elated to all other individuals. ";
            this.fg_Male.UseCompatibleTextRendering = false;
            this.fg_Male.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_ValidateEdit);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 499);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(305, 16);
            this.label2.TabIndex = 7;
            this.label2.Text = "Number of males of each age to be supplemented";
            // 
            // txt_translocateRelSurv
            // 
            this.txt_translocateRelSurv.Location = new System.Drawing.Point(292, 57);
            this.txt_translocateRelSurv.Margin = new System.Windows.Forms.Padding(4);
            this.txt_translocateRelSurv.Name = "txt_translocateRelSurv";
            this.txt_translocateRelSurv.Size = new System.Drawing.Size(258, 22);
            this.txt_translocateRelSurv.TabIndex = 30;
            this.txt_translocateRelSurv.Tag = "fun,0";
            this.txt_translocateRelSurv.Text = "100";
            this.txt_translocateRelSurv.Validating += new System.ComponentModel.CancelEventHandler(this.txt_Validating);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 60);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(216, 16);
            this.label5.TabIndex = 31;
            this.label5.Tag = "Under the Translocation option, this % of individuals that are  \"supplemented\" wi" +
    "ll survive the release into the recipient population.";
            this.label5.Text = "Percent survival after Translocation";
            // 
            // chk_translocateFlag
            // 
            this.chk_translocateFlag.AutoSize = true;
            this.chk_translocateFlag.Location = new System.Drawing.Point(11, 34);
            this.chk_translocateFlag.Margin = new System.Windows.Forms.Padding(4);
            this.chk_translocateFlag.Name = "chk_translocateFlag";
            this.chk_translocateFlag.Size = new System.Drawing.Size(201, 20);
            this.chk_translocateFlag.TabIndex = 29;
            this.chk_translocateFlag.Tag = resources.GetString("chk_translocateFlag.Tag");
            this.chk_translocateFlag.Text = "Implement as Translocation?";
            this.chk_translocateFlag.UseVisualStyleBackColor = true;
            this.chk_translocateFlag.CheckedChanged += new System.EventHandler(this.chk_translocateFlag_CheckedChanged);
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(572, 31);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(91, 16);
            this.label9.TabIndex = 33;
            this.label9.Tag = "Enter any notes for this input section.";
            this.label9.Text = "Section Notes";
            // 
            // txt_SupplementationNotes
            // 
            this.txt_SupplementationNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_SupplementationNotes.Location = new System.Drawing.Point(566, 54);
            this.txt_SupplementationNotes.Margin = new System.Windows.Forms.Padding(4);
            this.txt_SupplementationNotes.Multiline = true;
            this.txt_SupplementationNotes.Name = "txt_SupplementationNotes";
            this.txt_SupplementationNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_SupplementationNotes.Size = new System.Drawing.Size(324, 338);
            this.txt_SupplementationNotes.TabIndex = 32;
            this.txt_SupplementationNotes.Tag = "string";
            // 
            // txt_translocateCriteria
            // 
            this.txt_translocateCriteria.Location = new System.Drawing.Point(292, 85);
            this.txt_translocateCriteria.Margin = new System.Windows.Forms.Padding(4);
            this.txt_translocateCriteria.Name = "txt_translocateCriteria";
            this.txt_translocateCriteria.Size = new System.Drawing.Size(258, 22);
            this.txt_translocateCriteria.TabIndex = 34;
            this.txt_translocateCriteria.Tag = "fun";
            this.txt_translocateCriteria.Text = "1";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(-3, 87);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(275, 16);
            this.label3.TabIndex = 35;
            this.label3.Tag = "This option allows you to control which individuals are released where during th" +
    "e Translocation";
            this.label3.Text = "Optional criteria for individuals to be released";
            // 
            // txt_translocateIf
            // 
            this.txt_translocateIf.Location = new System.Drawing.Point(292, 31);
            this.txt_translocateIf.Margin = new System.Windows.Forms.Padding(4);
            this.txt_translocateIf.Name = "txt_translocateIf";
            this.txt_translocateIf.Size = new System.Drawing.Size(258, 22);
            this.txt_translocateIf.TabIndex = 36;
            this.txt_translocateIf.Tag = "fun";
            this.txt_translocateIf.Text = "1";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(264, 36);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(16, 16);
            this.label6.TabIndex = 37;
            this.label6.Tag = "Conditions under which individuals will be translocated (released from last popul" +
    "ation) rather than supplemented";
            this.label6.Text = "if:";
            // 
            // ctrlSupplementation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txt_translocateIf);
            this.Controls.Add(this.txt_translocateCriteria);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txt_SupplementationNotes);
            this.Controls.Add(this.txt_translocateRelSurv);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.chk_translocateFlag);
            this.Controls.Add(this.fg_Male);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.fg_Female);
            this.Controls.Add(this.fg_Supp);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctrlSupplementation";
            this.Size = new System.Drawing.Size(900, 693);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Supp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Female)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Male)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Supp;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Female;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Male;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txt_translocateRelSurv;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox chk_translocateFlag;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txt_SupplementationNotes;
        private System.Windows.Forms.TextBox txt_translocateCriteria;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txt_translocateIf;
        private System.Windows.Forms.Label label6;
    }
}
