namespace Vortex10
{
    partial class ctrlReproductiveRates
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlReproductiveRates));
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.radio_useNormal = new System.Windows.Forms.RadioButton();
            this.radio_useFullDistr = new System.Windows.Forms.RadioButton();
            this.fg_Normal = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_BroodDist = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_Main = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label9 = new System.Windows.Forms.Label();
            this.txt_ReproRatesNotes = new System.Windows.Forms.TextBox();
            this.fg_Specify = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Normal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_BroodDist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Main)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Specify)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(4, 12);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(272, 31);
            this.label1.TabIndex = 1;
            this.label1.Text = "Reproductive Rates";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 159);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(464, 16);
            this.label4.TabIndex = 5;
            this.label4.Text = "Distribution of broods per year (enter as percents; last row filled automatically)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(131, 332);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(499, 17);
            this.label2.TabIndex = 7;
            this.label2.Text = "Specify the distribution of number of offspring per female per brood";
            // 
            // radio_useNormal
            // 
            this.radio_useNormal.AutoSize = true;
            this.radio_useNormal.Location = new System.Drawing.Point(4, 370);
            this.radio_useNormal.Margin = new System.Windows.Forms.Padding(4);
            this.radio_useNormal.Name = "radio_useNormal";
            this.radio_useNormal.Size = new System.Drawing.Size(164, 20);
            this.radio_useNormal.TabIndex = 8;
            this.radio_useNormal.TabStop = true;
            this.radio_useNormal.Tag = "With this option, the brood sizes will be sampled from the specified normal distribution.";
            this.radio_useNormal.Text = "Use normal distribution";
            this.radio_useNormal.UseVisualStyleBackColor = true;
            this.radio_useNormal.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            // 
            // radio_useFullDistr
            // 
            this.radio_useFullDistr.AutoSize = true;
            this.radio_useFullDistr.Location = new System.Drawing.Point(532, 353);
            this.radio_useFullDistr.Margin = new System.Windows.Forms.Padding(4);
            this.radio_useFullDistr.Name = "radio_useFullDistr";
            this.radio_useFullDistr.Size = new System.Drawing.Size(453, 20);
            this.radio_useFullDistr.TabIndex = 9;
            this.radio_useFullDistr.TabStop = true;
            this.radio_useFullDistr.Tag = "As an alternative to sampling from a normal distribution, you can specify the percent of broods of each possible size.";
            this.radio_useFullDistr.Text = "Specify exact distribution (enter as percents; last row filled automatically)";
            this.radio_useFullDistr.UseVisualStyleBackColor = true;
            this.radio_useFullDistr.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            // 
            // fg_Normal
            // 
            this.fg_Normal.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_Normal.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_Normal.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:99;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Normal.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fg_Normal.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fg_Normal.ColumnPickerInfo.ShowToolButton = false;
            this.fg_Normal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Normal.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.fg_Normal.Location = new System.Drawing.Point(3, 399);
            this.fg_Normal.Margin = new System.Windows.Forms.Padding(4);
            this.fg_Normal.Name = "fg_Normal";
            this.fg_Normal.Rows.Count = 3;
            this.fg_Normal.Rows.DefaultSize = 22;
            this.fg_Normal.Rows.MinSize = 20;
            this.fg_Normal.Size = new System.Drawing.Size(509, 102);
            this.fg_Normal.StyleInfo = resources.GetString("fg_Normal.StyleInfo");
            this.fg_Normal.TabIndex = 10;
            this.fg_Normal.UseCompatibleTextRendering = false;
            this.fg_Normal.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_ValidateEdit);
            // 
            // fg_BroodDist
            // 
            this.fg_BroodDist.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_BroodDist.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_BroodDist.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.fg_BroodDist.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:94;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_BroodDist.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fg_BroodDist.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fg_BroodDist.ColumnPickerInfo.ShowToolButton = false;
            this.fg_BroodDist.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_BroodDist.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.fg_BroodDist.Location = new System.Drawing.Point(11, 179);
            this.fg_BroodDist.Margin = new System.Windows.Forms.Padding(4);
            this.fg_BroodDist.Name = "fg_BroodDist";
            this.fg_BroodDist.Rows.Count = 5;
            this.fg_BroodDist.Rows.DefaultSize = 22;
            this.fg_BroodDist.Rows.MinSize = 20;
            this.fg_BroodDist.Size = new System.Drawing.Size(688, 142);
            this.fg_BroodDist.StyleInfo = resources.GetString("fg_BroodDist.StyleInfo");
            this.fg_BroodDist.TabIndex = 6;
            this.fg_BroodDist.Tag = "Note that the distribution of numbers of broods is among those females that are specified as breeders for the year (above).";
            this.fg_BroodDist.UseCompatibleTextRendering = false;
            this.fg_BroodDist.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_BroodDist_AfterEdit);
            this.fg_BroodDist.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_ValidateEdit);
            // 
            // fg_Main
            // 
            this.fg_Main.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_Main.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_Main.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.fg_Main.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:185;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Main.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fg_Main.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fg_Main.ColumnPickerInfo.ShowToolButton = false;
            this.fg_Main.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Main.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.fg_Main.Location = new System.Drawing.Point(11, 54);
            this.fg_Main.Margin = new System.Windows.Forms.Padding(4);
            this.fg_Main.Name = "fg_Main";
            this.fg_Main.Rows.Count = 3;
            this.fg_Main.Rows.DefaultSize = 22;
            this.fg_Main.Rows.MinSize = 22;
            this.fg_Main.Size = new System.Drawing.Size(688, 101);
            this.fg_Main.StyleInfo = resources.GetString("fg_Main.StyleInfo");
            this.fg_Main.TabIndex = 0;
            this.fg_Main.Tag = "Specify the probability that an adult female will try to find a mate and then breed this year .";
            this.fg_Main.UseCompatibleTextRendering = false;
            this.fg_Main.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_ValidateEdit);
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(722, 25);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(91, 16);
            this.label9.TabIndex = 24;
            this.label9.Tag = "Enter any notes for this input section.";
            this.label9.Text = "Section Notes";
            // 
            // txt_ReproRatesNotes
            // 
            this.txt_ReproRatesNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_ReproRatesNotes.Location = new System.Drawing.Point(707, 54);
            this.txt_ReproRatesNotes.Margin = new System.Windows.Forms.Padding(4);
            this.txt_ReproRatesNotes.Multiline = true;
            this.txt_ReproRatesNotes.Name = "txt_ReproRatesNotes";
            this.txt_ReproRatesNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_ReproRatesNotes.Size = new System.Drawing.Size(323, 291);
            this.txt_ReproRatesNotes.TabIndex = 23;
            this.txt_ReproRatesNotes.Tag = "string";
            // 
            // fg_Specify
            // 
            this.fg_Specify.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_Specify.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_Specify.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:94;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Specify.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fg_Specify.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fg_Specify.ColumnPickerInfo.ShowToolButton = false;
            this.fg_Specify.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Specify.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.fg_Specify.Location = new System.Drawing.Point(532, 381);
            this.fg_Specify.Margin = new System.Windows.Forms.Padding(4);
            this.fg_Specify.Name = "fg_Specify";
            this.fg_Specify.Rows.Count = 5;
            this.fg_Specify.Rows.DefaultSize = 22;
            this.fg_Specify.Rows.MinSize = 20;
            this.fg_Specify.Size = new System.Drawing.Size(498, 164);
            this.fg_Specify.StyleInfo = resources.GetString("fg_Specify.StyleInfo");
            this.fg_Specify.TabIndex = 11;
            this.fg_Specify.Tag = "Be sure to enter these values as percents.";
            this.fg_Specify.UseCompatibleTextRendering = false;
            this.fg_Specify.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Specify_AfterEdit);
            this.fg_Specify.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_ValidateEdit);
            // 
            // ctrlReproductiveRates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txt_ReproRatesNotes);
            this.Controls.Add(this.fg_Specify);
            this.Controls.Add(this.fg_Normal);
            this.Controls.Add(this.radio_useFullDistr);
            this.Controls.Add(this.radio_useNormal);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.fg_BroodDist);
            this.Controls.Add(this.fg_Main);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctrlReproductiveRates";
            this.Size = new System.Drawing.Size(1050, 561);
            this.Resize += new System.EventHandler(this.ctrlReproductiveRates_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Normal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_BroodDist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Main)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Specify)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton radio_useNormal;
        private System.Windows.Forms.RadioButton radio_useFullDistr;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Normal;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_BroodDist;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Main;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txt_ReproRatesNotes;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Specify;
    }
}
