namespace Vortex10
{
    partial class ctrlCarryingCapacity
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlCarryingCapacity));
            this.label1 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txt_KNotes = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.fg_ChangeK = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_K = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.txt_KNfunc = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.chk_Kadults = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.txt_KPriority = new System.Windows.Forms.TextBox();
            this.chkPriorityK = new System.Windows.Forms.CheckBox();
            this.txt_KAllow = new System.Windows.Forms.TextBox();
            this.chk_AllowK = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.fg_ChangeK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_K)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(4, 12);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(248, 31);
            this.label1.TabIndex = 1;
            this.label1.Text = "Carrying Capacity";
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(735, 23);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(96, 17);
            this.label9.TabIndex = 24;
            this.label9.Tag = "Enter any notes for this input section.";
            this.label9.Text = "Section Notes";
            // 
            // txt_KNotes
            // 
            this.txt_KNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_KNotes.Location = new System.Drawing.Point(733, 54);
            this.txt_KNotes.Margin = new System.Windows.Forms.Padding(4);
            this.txt_KNotes.Multiline = true;
            this.txt_KNotes.Name = "txt_KNotes";
            this.txt_KNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_KNotes.Size = new System.Drawing.Size(323, 338);
            this.txt_KNotes.TabIndex = 23;
            this.txt_KNotes.Tag = "string";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label2.Location = new System.Drawing.Point(37, 160);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.MaximumSize = new System.Drawing.Size(667, 123);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(645, 51);
            this.label2.TabIndex = 25;
            this.label2.Text = resources.GetString("label2.Text");
            // 
            // fg_ChangeK
            // 
            this.fg_ChangeK.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_ChangeK.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_ChangeK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fg_ChangeK.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:208;}\t1{AllowSorting:False;Caption:\"Population 1\";Allow" +
    "Dragging:False;}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False" +
    ";}\t";
            this.fg_ChangeK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_ChangeK.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.fg_ChangeK.Location = new System.Drawing.Point(11, 246);
            this.fg_ChangeK.Margin = new System.Windows.Forms.Padding(4);
            this.fg_ChangeK.Name = "fg_ChangeK";
            this.fg_ChangeK.Rows.Count = 4;
            this.fg_ChangeK.Rows.DefaultSize = 22;
            this.fg_ChangeK.Rows.MinSize = 24;
            this.fg_ChangeK.Size = new System.Drawing.Size(705, 135);
            this.fg_ChangeK.StyleInfo = resources.GetString("fg_ChangeK.StyleInfo");
            this.fg_ChangeK.TabIndex = 6;
            this.fg_ChangeK.Tag = "You can use this table to specify linear changes to K. ";
            this.fg_ChangeK.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_ValidateEdit);
            this.fg_ChangeK.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_ChangeK_CellChecked);
            // 
            // fg_K
            // 
            this.fg_K.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_K.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_K.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fg_K.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:212;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False;" +
    "Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_K.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_K.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.fg_K.Location = new System.Drawing.Point(11, 54);
            this.fg_K.Margin = new System.Windows.Forms.Padding(4);
            this.fg_K.Name = "fg_K";
            this.fg_K.Rows.Count = 3;
            this.fg_K.Rows.DefaultSize = 22;
            this.fg_K.Rows.MinSize = 24;
            this.fg_K.Size = new System.Drawing.Size(705, 95);
            this.fg_K.StyleInfo = resources.GetString("fg_K.StyleInfo");
            this.fg_K.TabIndex = 0;
            this.fg_K.Tag = "Enter the carrying capacity (K), above which population size will be truncated, a" +
    "nd also the environmental variation in K, as a SD describing the fluctuations ac" +
    "ross years.";
            this.fg_K.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_ValidateEdit);
            // 
            // txt_KNfunc
            // 
            this.txt_KNfunc.Location = new System.Drawing.Point(331, 430);
            this.txt_KNfunc.Margin = new System.Windows.Forms.Padding(4);
            this.txt_KNfunc.Name = "txt_KNfunc";
            this.txt_KNfunc.Size = new System.Drawing.Size(385, 22);
            this.txt_KNfunc.TabIndex = 8;
            this.txt_KNfunc.Tag = "fun";
            this.txt_KNfunc.Validating += new System.ComponentModel.CancelEventHandler(this.txt_Validating);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(37, 433);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(271, 17);
            this.label3.TabIndex = 1000;
            this.label3.Tag = "When the above option is chosen, then the number of deaths incurred by the \"carry" +
    "ing capacity\" truncation will be the proportion by which the criteria exceeds K." +
    " ";
            this.label3.Text = "Population variable to be tested against K";
            // 
            // chk_Kadults
            // 
            this.chk_Kadults.AutoSize = true;
            this.chk_Kadults.Location = new System.Drawing.Point(16, 407);
            this.chk_Kadults.Margin = new System.Windows.Forms.Padding(4);
            this.chk_Kadults.Name = "chk_Kadults";
            this.chk_Kadults.Size = new System.Drawing.Size(475, 21);
            this.chk_Kadults.TabIndex = 7;
            this.chk_Kadults.Tag = "Carrying capacity can be set to be a limitation on any population parameter -- s" +
    "uch as # adult females (\'F\') -- rather than the population size, N.";
            this.chk_Kadults.Text = "Implement K based on a limit on some population variable other than N";
            this.chk_Kadults.UseVisualStyleBackColor = true;
            this.chk_Kadults.CheckedChanged += new System.EventHandler(this.chk_Kadults_CheckedChanged);
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label4.Location = new System.Drawing.Point(729, 409);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.MaximumSize = new System.Drawing.Size(800, 123);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(315, 54);
            this.label4.TabIndex = 1000;
            this.label4.Text = "Caution: If you define K as a limit on something other than N,  that will have im" +
    "plications for any functions which use K.";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(348, 498);
            this.label39.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(249, 17);
            this.label39.TabIndex = 1000;
            this.label39.Tag = "";
            this.label39.Text = "(use negative for dynamic; 0 for none)";
            // 
            // txt_KPriority
            // 
            this.txt_KPriority.Enabled = false;
            this.txt_KPriority.Location = new System.Drawing.Point(288, 495);
            this.txt_KPriority.Margin = new System.Windows.Forms.Padding(4);
            this.txt_KPriority.Name = "txt_KPriority";
            this.txt_KPriority.Size = new System.Drawing.Size(51, 22);
            this.txt_KPriority.TabIndex = 122;
            this.txt_KPriority.Tag = "int";
            this.txt_KPriority.Validating += new System.ComponentModel.CancelEventHandler(this.txt_Validating);
            this.txt_KPriority.Text = "0";
            this.txt_KPriority.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // chkPriorityK
            // 
            this.chkPriorityK.AutoSize = true;
            this.chkPriorityK.Location = new System.Drawing.Point(17, 497);
            this.chkPriorityK.Margin = new System.Windows.Forms.Padding(4);
            this.chkPriorityK.Name = "chkPriorityK";
            this.chkPriorityK.Size = new System.Drawing.Size(272, 21);
            this.chkPriorityK.TabIndex = 11;
            this.chkPriorityK.Tag = "";
            this.chkPriorityK.Text = "Prioritize K truncation based on ISvar: ";
            this.chkPriorityK.UseVisualStyleBackColor = true;
            this.chkPriorityK.CheckedChanged += new System.EventHandler(this.chkPriorityK_CheckedChanged);
            // 
            // txt_KAllow
            // 
            this.txt_KAllow.Enabled = false;
            this.txt_KAllow.Location = new System.Drawing.Point(439, 462);
            this.txt_KAllow.Margin = new System.Windows.Forms.Padding(4);
            this.txt_KAllow.Name = "txt_KAllow";
            this.txt_KAllow.Size = new System.Drawing.Size(493, 22);
            this.txt_KAllow.TabIndex = 10;
            this.txt_KAllow.Tag = "fun";
            this.txt_KAllow.Validating += new System.ComponentModel.CancelEventHandler(this.txt_Validating);
            this.txt_KAllow.Text = "1";
            this.txt_KAllow.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // chk_AllowK
            // 
            this.chk_AllowK.AutoSize = true;
            this.chk_AllowK.Location = new System.Drawing.Point(17, 465);
            this.chk_AllowK.Margin = new System.Windows.Forms.Padding(4);
            this.chk_AllowK.Name = "chk_AllowK";
            this.chk_AllowK.Size = new System.Drawing.Size(412, 21);
            this.chk_AllowK.TabIndex = 9;
            this.chk_AllowK.Tag = "";
            this.chk_AllowK.Text = "During K truncation, remove only individuals meeting criteria:";
            this.chk_AllowK.UseVisualStyleBackColor = true;
            this.chk_AllowK.CheckedChanged += new System.EventHandler(this.chk_AllowK_CheckedChanged);
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label5.Location = new System.Drawing.Point(653, 498);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.MaximumSize = new System.Drawing.Size(800, 123);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(369, 37);
            this.label5.TabIndex = 1000;
            this.label5.Text = "Caution: Prioritized K truncation can be very slow, especially if dynamic.";
            // 
            // ctrlCarryingCapacity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txt_KAllow);
            this.Controls.Add(this.chk_AllowK);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.txt_KPriority);
            this.Controls.Add(this.chkPriorityK);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txt_KNfunc);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.chk_Kadults);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txt_KNotes);
            this.Controls.Add(this.fg_ChangeK);
            this.Controls.Add(this.fg_K);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctrlCarryingCapacity";
            this.Size = new System.Drawing.Size(1067, 571);
            ((System.ComponentModel.ISupportInitialize)(this.fg_ChangeK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_K)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txt_KNotes;
        private System.Windows.Forms.Label label2;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_ChangeK;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_K;
        private System.Windows.Forms.TextBox txt_KNfunc;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chk_Kadults;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.TextBox txt_KPriority;
        private System.Windows.Forms.CheckBox chkPriorityK;
        private System.Windows.Forms.TextBox txt_KAllow;
        private System.Windows.Forms.CheckBox chk_AllowK;
        private System.Windows.Forms.Label label5;
    }
}
