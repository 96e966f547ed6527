namespace Vortex10
{
    partial class ctrlMateMonopolization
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlMateMonopolization));
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.fg_mates = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnBreeding = new System.Windows.Forms.Button();
            this.btnSuccess = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.txt_MateMonopNotes = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.fg_mates)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(4, 12);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(282, 31);
            this.label1.TabIndex = 1;
            this.label1.Text = "Mate Monopolization";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 70);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(332, 17);
            this.label3.TabIndex = 3;
            this.label3.Tag = resources.GetString("label3.Tag");
            this.label3.Text = "Degree of monopolization of breeding opportunities";
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label4.Location = new System.Drawing.Point(7, 276);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(711, 95);
            this.label4.TabIndex = 5;
            this.label4.Text = resources.GetString("label4.Text");
            // 
            // fg_mates
            // 
            this.fg_mates.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_mates.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_mates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fg_mates.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:167;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_mates.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fg_mates.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fg_mates.ColumnPickerInfo.ShowToolButton = false;
            this.fg_mates.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_mates.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.fg_mates.Location = new System.Drawing.Point(11, 102);
            this.fg_mates.Margin = new System.Windows.Forms.Padding(4);
            this.fg_mates.Name = "fg_mates";
            this.fg_mates.Rows.Count = 3;
            this.fg_mates.Rows.DefaultSize = 19;
            this.fg_mates.Rows.MinSize = 25;
            this.fg_mates.Size = new System.Drawing.Size(705, 100);
            this.fg_mates.StyleInfo = resources.GetString("fg_mates.StyleInfo");
            this.fg_mates.TabIndex = 0;
            this.fg_mates.Tag = "Specify what percent of adult males are competing for mates each year. For example, this might be only those that are dominant, or hold territories. For Hermaphroditic species, specify what percent of the offspring are produced by selfing.";
            this.fg_mates.UseCompatibleTextRendering = false;
            this.fg_mates.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_ValidateEdit);
            // 
            // btnBreeding
            // 
            this.btnBreeding.Location = new System.Drawing.Point(11, 210);
            this.btnBreeding.Margin = new System.Windows.Forms.Padding(4);
            this.btnBreeding.Name = "btnBreeding";
            this.btnBreeding.Size = new System.Drawing.Size(260, 28);
            this.btnBreeding.TabIndex = 6;
            this.btnBreeding.Tag = "Click here to have Vortex calculate the % of males in the breeding pool from the % that are successful. ";
            this.btnBreeding.Text = "Calculate from % males siring offspring";
            this.btnBreeding.UseVisualStyleBackColor = true;
            this.btnBreeding.Click += new System.EventHandler(this.btnBreeding_Click);
            // 
            // btnSuccess
            // 
            this.btnSuccess.Location = new System.Drawing.Point(273, 210);
            this.btnSuccess.Margin = new System.Windows.Forms.Padding(4);
            this.btnSuccess.Name = "btnSuccess";
            this.btnSuccess.Size = new System.Drawing.Size(299, 28);
            this.btnSuccess.TabIndex = 7;
            this.btnSuccess.Tag = "Click here to calculate the % of adult males that are in the breeding pool from the number of mates obtained by each successful male. ";
            this.btnSuccess.Text = "Calculate from # mates / successful sire";
            this.btnSuccess.UseVisualStyleBackColor = true;
            this.btnSuccess.Click += new System.EventHandler(this.btnSuccess_Click);
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(735, 27);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(96, 17);
            this.label9.TabIndex = 24;
            this.label9.Tag = "Enter any notes for this input section.";
            this.label9.Text = "Section Notes";
            // 
            // txt_MateMonopNotes
            // 
            this.txt_MateMonopNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_MateMonopNotes.Location = new System.Drawing.Point(733, 54);
            this.txt_MateMonopNotes.Margin = new System.Windows.Forms.Padding(4);
            this.txt_MateMonopNotes.Multiline = true;
            this.txt_MateMonopNotes.Name = "txt_MateMonopNotes";
            this.txt_MateMonopNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_MateMonopNotes.Size = new System.Drawing.Size(323, 338);
            this.txt_MateMonopNotes.TabIndex = 23;
            this.txt_MateMonopNotes.Tag = "string";
            // 
            // ctrlMateMonopolization
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txt_MateMonopNotes);
            this.Controls.Add(this.btnSuccess);
            this.Controls.Add(this.btnBreeding);
            this.Controls.Add(this.fg_mates);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctrlMateMonopolization";
            this.Size = new System.Drawing.Size(1067, 435);
            ((System.ComponentModel.ISupportInitialize)(this.fg_mates)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_mates;
        private System.Windows.Forms.Button btnBreeding;
        private System.Windows.Forms.Button btnSuccess;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txt_MateMonopNotes;
    }
}
