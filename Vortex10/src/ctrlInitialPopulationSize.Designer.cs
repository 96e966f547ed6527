using C1.Win.C1FlexGrid;

namespace Vortex10
{
    partial class ctrlInitialPopulationSize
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlInitialPopulationSize));
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.fg_Stable = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label2 = new System.Windows.Forms.Label();
            this.radio_SAD = new System.Windows.Forms.RadioButton();
            this.radio_SpecifiedAgeDistrib = new System.Windows.Forms.RadioButton();
            this.fg_Female = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_Male = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.radio_PropAgeDistrib = new System.Windows.Forms.RadioButton();
            this.label9 = new System.Windows.Forms.Label();
            this.txt_InitNNotes = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Stable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Female)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Male)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(4, 12);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(296, 31);
            this.label1.TabIndex = 1;
            this.label1.Text = "Initial Population Size";
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label4.Location = new System.Drawing.Point(7, 57);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(720, 42);
            this.label4.TabIndex = 5;
            this.label4.Tag = "If you use functions for some demographic rates, you can specify (on the State Va" +
    "r page) the default values of variable in your functions, for use when the stab" +
    "le age distribution is calculated. ";
            this.label4.Text = "Note: Stable age distribution may not be meaningful if some demographic rates are" +
    " functions of other parameters.  Also, initial population can be replaced by st" +
    "udbook population imported from a file.";
            // 
            // fg_Stable
            // 
            this.fg_Stable.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_Stable.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_Stable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fg_Stable.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:167;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False" +
    ";Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Stable.Enabled = false;
            this.fg_Stable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Stable.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.fg_Stable.Location = new System.Drawing.Point(11, 140);
            this.fg_Stable.Margin = new System.Windows.Forms.Padding(4);
            this.fg_Stable.Name = "fg_Stable";
            this.fg_Stable.Rows.DefaultSize = 19;
            this.fg_Stable.Rows.MinSize = 25;
            this.fg_Stable.Rows.Count = 2;
            this.fg_Stable.Size = new System.Drawing.Size(691, 94);
            this.fg_Stable.StyleInfo = resources.GetString("fg_Stable.StyleInfo");
            this.fg_Stable.TabIndex = 3;
            this.fg_Stable.Tag = "Note that the initial population size will be ignored if you have specified (on t" +
    "he Genetics page) that the starting population is to be specified from a studbo" +
    "ok.";
            this.fg_Stable.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Stable_AfterEdit);
            this.fg_Stable.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_ValidateEdit);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(13, 99);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(195, 17);
            this.label2.TabIndex = 7;
            this.label2.Text = "To determine distribution:";
            this.label2.Visible = false;
            // 
            // radio_SAD
            // 
            this.radio_SAD.AutoSize = true;
            this.radio_SAD.Location = new System.Drawing.Point(5, 112);
            this.radio_SAD.Margin = new System.Windows.Forms.Padding(4);
            this.radio_SAD.Name = "radio_SAD";
            this.radio_SAD.Size = new System.Drawing.Size(197, 21);
            this.radio_SAD.TabIndex = 0;
            this.radio_SAD.Tag = "With this option, Vortex will calculate the expected age distribution and will al" +
    "locate the initial N accordingly.";
            this.radio_SAD.Text = "Use stable age distribution";
            this.radio_SAD.UseVisualStyleBackColor = true;
            this.radio_SAD.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            // 
            // radio_SpecifiedAgeDistrib
            // 
            this.radio_SpecifiedAgeDistrib.AutoSize = true;
            this.radio_SpecifiedAgeDistrib.Checked = true;
            this.radio_SpecifiedAgeDistrib.Location = new System.Drawing.Point(205, 112);
            this.radio_SpecifiedAgeDistrib.Margin = new System.Windows.Forms.Padding(4);
            this.radio_SpecifiedAgeDistrib.Name = "radio_SpecifiedAgeDistrib";
            this.radio_SpecifiedAgeDistrib.Size = new System.Drawing.Size(215, 21);
            this.radio_SpecifiedAgeDistrib.TabIndex = 1;
            this.radio_SpecifiedAgeDistrib.TabStop = true;
            this.radio_SpecifiedAgeDistrib.Tag = "With this option, you must enter the number of each age-sex class at the start o" +
    "f the simulation.";
            this.radio_SpecifiedAgeDistrib.Text = "Use specified age distribution";
            this.radio_SpecifiedAgeDistrib.UseVisualStyleBackColor = true;
            this.radio_SpecifiedAgeDistrib.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            // 
            // fg_Female
            // 
            this.fg_Female.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_Female.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_Female.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:55;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False" +
    ";Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Female.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Female.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.fg_Female.Location = new System.Drawing.Point(11, 259);
            this.fg_Female.Margin = new System.Windows.Forms.Padding(4);
            this.fg_Female.Name = "fg_Female";
            this.fg_Female.Rows.DefaultSize = 19;
            this.fg_Female.Rows.MinSize = 20;
            this.fg_Female.Rows.Count = 3;
            this.fg_Female.Size = new System.Drawing.Size(499, 320);
            this.fg_Female.StyleInfo = resources.GetString("fg_Female.StyleInfo");
            this.fg_Female.TabIndex = 4;
            this.fg_Female.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Female_AfterEdit);
            this.fg_Female.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_ValidateEdit);
            // 
            // fg_Male
            // 
            this.fg_Male.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_Male.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_Male.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:55;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False" +
    ";Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Male.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Male.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.fg_Male.Location = new System.Drawing.Point(525, 259);
            this.fg_Male.Margin = new System.Windows.Forms.Padding(4);
            this.fg_Male.Name = "fg_Male";
            this.fg_Male.Rows.DefaultSize = 19;
            this.fg_Male.Rows.MinSize = 20;
            this.fg_Male.Rows.Count = 5;
            this.fg_Male.Size = new System.Drawing.Size(519, 320);
            this.fg_Male.StyleInfo = resources.GetString("fg_Male.StyleInfo");
            this.fg_Male.TabIndex = 5;
            this.fg_Male.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Male_AfterEdit);
            this.fg_Male.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_ValidateEdit);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 238);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(155, 17);
            this.label5.TabIndex = 13;
            this.label5.Text = "Female age distribution";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(522, 238);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(139, 17);
            this.label6.TabIndex = 14;
            this.label6.Text = "Male age distribution";
            // 
            // radio_PropAgeDistrib
            // 
            this.radio_PropAgeDistrib.AutoSize = true;
            this.radio_PropAgeDistrib.Location = new System.Drawing.Point(423, 112);
            this.radio_PropAgeDistrib.Margin = new System.Windows.Forms.Padding(4);
            this.radio_PropAgeDistrib.Name = "radio_PropAgeDistrib";
            this.radio_PropAgeDistrib.Size = new System.Drawing.Size(310, 21);
            this.radio_PropAgeDistrib.TabIndex = 2;
            this.radio_PropAgeDistrib.Tag = "With this option, the values in the tables below define the relative proportions" +
    " (rather than the counts) within each sex-age class.";
            this.radio_PropAgeDistrib.Text = "Enter proportional values for age distribution";
            this.radio_PropAgeDistrib.UseVisualStyleBackColor = true;
            this.radio_PropAgeDistrib.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(726, 0);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(96, 17);
            this.label9.TabIndex = 24;
            this.label9.Tag = "Enter any notes for this input section.";
            this.label9.Text = "Section Notes";
            // 
            // txt_InitNNotes
            // 
            this.txt_InitNNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_InitNNotes.Location = new System.Drawing.Point(729, 21);
            this.txt_InitNNotes.Margin = new System.Windows.Forms.Padding(4);
            this.txt_InitNNotes.Multiline = true;
            this.txt_InitNNotes.Name = "txt_InitNNotes";
            this.txt_InitNNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_InitNNotes.Size = new System.Drawing.Size(323, 188);
            this.txt_InitNNotes.TabIndex = 23;
            this.txt_InitNNotes.Tag = "string";
            // 
            // ctrlInitialPopulationSize
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txt_InitNNotes);
            this.Controls.Add(this.radio_PropAgeDistrib);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.fg_Male);
            this.Controls.Add(this.fg_Female);
            this.Controls.Add(this.radio_SpecifiedAgeDistrib);
            this.Controls.Add(this.radio_SAD);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.fg_Stable);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctrlInitialPopulationSize";
            this.Size = new System.Drawing.Size(1056, 587);
            this.Resize += new System.EventHandler(this.ctrlInitialPopulationSize_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Stable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Female)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Male)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Stable;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton radio_SAD;
        private System.Windows.Forms.RadioButton radio_SpecifiedAgeDistrib;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Female;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Male;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RadioButton radio_PropAgeDistrib;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txt_InitNNotes;

    }
}
