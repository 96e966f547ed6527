/*
 * A WinForms input page for a scenario's carrying capacity (K) settings, built from two grids (K
 * with its SD, and future linear change in K) plus check boxes and text boxes for extra truncation
 * options. The constructor sizes the grids from the scenario's population count and writes the row
 * captions and hidden per-row strings. It then creates an InputPage over this control and scenario
 * and calls GetVals, and only after that adjusts enabling, shading and visibility. UpdateVPJ is
 * the return path: SetVals, then Scene.updateCarryingCapacity. The validation handlers report each
 * result through Scene.vpj.badValue.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Vortex10 {
    /// <summary>
    /// InputPage User Control for the carrying capacity settings of a scenario
    /// </summary>
    public class ctrlCarryingCapacity : UserControl, InputPageControl {
        vortex10lib.Scenario Scene;			// ref to the Scene object
        InputPage Ip;						// ref to InputPage wrapper that does most of the work
                                            // from this object

        private CellStyle shaded;
        /// <summary>
        /// Created once in the constructor on fg_ChangeK and reused by fg_ChangeK_CellChecked, so
        /// toggling a column swaps between these two shared style objects.
        /// </summary>
        private CellStyle unshaded;

        public ctrlCarryingCapacity(vortex10lib.Scenario scene) {
            InitializeComponent();
            this.Scene = scene;

            // Column 0 holds the row captions, columns 1..nPops hold the populations, and the
            // extra last column is hidden; for example, nPops = 2 gives 4 columns, with column 3
            // hidden.
            fg_K.Cols.Count = fg_ChangeK.Cols.Count = scene.nPops + 2;
            fg_K.Cols[fg_K.Cols.Count - 1].Visible = fg_ChangeK.Cols[fg_ChangeK.Cols.Count - 1].Visible = false;

            for (int j = 1; j <= scene.nPops; j++) {
                fg_K[0, j] = scene.pops[j - 1].name;
                fg_ChangeK[0, j] = scene.pops[j - 1].name;
            }

            // row labels
            fg_K.Rows.Count = 3;
            fg_ChangeK.Rows.Count = 4;
            fg_K[1, 0] = "Carrying Capacity (K)";
            // Each row's cell in the hidden last column gets a string of the form name|type; all
            // of them are written before InputPage is built and GetVals runs.
            fg_K[1, fg_K.Cols.Count - 1] = "Kbase|fun,0";
            fg_K[2, 0] = "SD in K due to EV";
            fg_K[2, fg_K.Cols.Count - 1] = "kvarfun|fun,0";

            fg_ChangeK[1, 0] = "Future change in K?";
            fg_ChangeK[1, fg_ChangeK.Cols.Count - 1] = "KChange|bool";
            fg_ChangeK[2, 0] = "Over how many years?";
            fg_ChangeK[2, fg_ChangeK.Cols.Count - 1] = "dKY|int,0";
            fg_ChangeK[3, 0] = "% Annual increase or decrease";
            fg_ChangeK[3, fg_ChangeK.Cols.Count - 1] = "dK|fun";
            
            Ip = new InputPage(this, scene);
            Ip.GetVals();       // set the controls to agree with file

            // With popbase set, all four truncation-option controls are disabled whatever their
            // loaded values. Otherwise the priority box is checked when KPriority is not None, and
            // each text box follows its check box's current state.
            if (scene.popbase) {
                chk_AllowK.Enabled = chkPriorityK.Enabled = txt_KAllow.Enabled = txt_KPriority.Enabled = false;
            } else {
                chk_AllowK.Enabled = chkPriorityK.Enabled = true;
                chkPriorityK.Checked = scene.KPriority != Vortex10.KPriorities.None;
                txt_KPriority.Enabled = chkPriorityK.Checked;
                txt_KAllow.Enabled = chk_AllowK.Checked;
            }

            // add special shading to show which cells should be greyed out
            shaded = fg_ChangeK.Styles.Add("shaded");
            shaded.BackColor = System.Drawing.Color.LightGray;
            unshaded = fg_ChangeK.Styles.Add("unshaded");
            unshaded.BackColor = System.Drawing.Color.White;

            // Population i sits in grid column i + 1, so a population with KChange off gets its
            // whole change-in-K column greyed.
            for(int i = 0; i < scene.nPops; i++) {
                if (scene.pops[i].KChange) {
                    fg_ChangeK.Cols[i + 1].Style = unshaded;
                } else {
                    fg_ChangeK.Cols[i + 1].Style = shaded;
                }
            }

            // VLite hides every K truncation option control and its labels.
            if (scene.vpj.VLite) {
                chk_AllowK.Visible = chk_Kadults.Visible = chkPriorityK.Visible = txt_KAllow.Visible = 
                    txt_KNfunc.Visible = txt_KPriority.Visible = label3.Visible = label4.Visible = false;
                label5.Visible = label39.Visible = false;
            }
        }

        // standard function that should never have to be changed 
        public bool UpdateVPJ() {
            // Scene.updateCarryingCapacity is called only when SetVals returns true. If it fails,
            // the error text is shown and then set back to "OK" before returning false.
            if (Ip.SetVals()) { //set text box and grid values into correct vpj property
                if (!Scene.updateCarryingCapacity()) { //update vpj object with inputs
                    MessageBox.Show(Scene.vpj.v10Error, "Error");
                    Scene.vpj.v10Error = "OK";
                    return false;
                }
            }
            return true;
        }

        // standard function you need for validation
        private void txt_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // Setting Cancel keeps focus in the invalid box, and badValue records the same
            // outcome.
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateTextBox((TextBox)sender);
        }

        private void fg_ValidateEdit(object sender, ValidateEditEventArgs e) {
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateFlexGrid((C1FlexGrid)sender, e.Row);
        }

        private void fg_ChangeK_CellChecked(object sender, RowColEventArgs e) {
            // Row 1 is the "Future change in K?" check row, so ticking it in a column unshades
            // that column and unticking it shades the column again.
            if (fg_ChangeK.GetCellCheck(1, e.Col) == CheckEnum.Checked) {
                fg_ChangeK.Cols[e.Col].Style = unshaded;
            } else {
                fg_ChangeK.Cols[e.Col].Style = shaded;
            }
        }

        private void chk_Kadults_CheckedChanged(object sender, EventArgs e) {
            txt_KNfunc.Enabled = this.chk_Kadults.Checked;
        }

        private void chkPriorityK_CheckedChanged(object sender, EventArgs e) {
            if (this.chkPriorityK.Checked) {
                txt_KPriority.Enabled = true;
            } else {
                // Unchecking also resets the priority to "0", the value label39 describes as none.
                this.txt_KPriority.Text = "0";
                this.txt_KPriority.Enabled = false;               
            }
        }

        private void chk_AllowK_CheckedChanged(object sender, EventArgs e) {
            this.txt_KAllow.Enabled = this.chk_AllowK.Checked;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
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
            this.label9.Size = new System.Drawing.Size(91, 16);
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
            this.txt_KNotes.Size = new System.Drawing.Size(323, 318);
            this.txt_KNotes.TabIndex = 23;
            this.txt_KNotes.Tag = "string";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label2.Location = new System.Drawing.Point(37, 188);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.MaximumSize = new System.Drawing.Size(667, 123);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(663, 48);
            this.label2.TabIndex = 25;
            this.label2.Text = resources.GetString("label2.Text");
            // 
            // fg_ChangeK
            // 
            this.fg_ChangeK.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_ChangeK.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_ChangeK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fg_ChangeK.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:208;}\t1{AllowSorting:False;Caption:\"Population 1\";AllowDragging:False;}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_ChangeK.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fg_ChangeK.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fg_ChangeK.ColumnPickerInfo.ShowToolButton = false;
            this.fg_ChangeK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_ChangeK.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.fg_ChangeK.Location = new System.Drawing.Point(10, 269);
            this.fg_ChangeK.Margin = new System.Windows.Forms.Padding(4);
            this.fg_ChangeK.Name = "fg_ChangeK";
            this.fg_ChangeK.Rows.Count = 4;
            this.fg_ChangeK.Rows.DefaultSize = 22;
            this.fg_ChangeK.Rows.MinSize = 24;
            this.fg_ChangeK.Size = new System.Drawing.Size(705, 152);
            this.fg_ChangeK.StyleInfo = resources.GetString("fg_ChangeK.StyleInfo");
            this.fg_ChangeK.TabIndex = 6;
            this.fg_ChangeK.Tag = "You can use this table to specify linear changes to K. ";
            this.fg_ChangeK.UseCompatibleTextRendering = false;
            this.fg_ChangeK.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_ValidateEdit);
            this.fg_ChangeK.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_ChangeK_CellChecked);
            // 
            // fg_K
            // 
            this.fg_K.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_K.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_K.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fg_K.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:212;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_K.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fg_K.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fg_K.ColumnPickerInfo.ShowToolButton = false;
            this.fg_K.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_K.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.fg_K.Location = new System.Drawing.Point(11, 54);
            this.fg_K.Margin = new System.Windows.Forms.Padding(4);
            this.fg_K.Name = "fg_K";
            this.fg_K.Rows.Count = 3;
            this.fg_K.Rows.DefaultSize = 22;
            this.fg_K.Rows.MinSize = 24;
            this.fg_K.Size = new System.Drawing.Size(705, 130);
            this.fg_K.StyleInfo = resources.GetString("fg_K.StyleInfo");
            this.fg_K.TabIndex = 0;
            this.fg_K.Tag = "Enter the carrying capacity (K), above which population size will be truncated, and also the environmental variation in K, as a SD describing the fluctuations across years.";
            this.fg_K.UseCompatibleTextRendering = false;
            this.fg_K.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_ValidateEdit);
            // 
            // txt_KNfunc
            // 
            this.txt_KNfunc.Location = new System.Drawing.Point(331, 457);
            this.txt_KNfunc.Margin = new System.Windows.Forms.Padding(4);
            this.txt_KNfunc.Name = "txt_KNfunc";
            this.txt_KNfunc.Size = new System.Drawing.Size(385, 22);
            this.txt_KNfunc.TabIndex = 8;
            this.txt_KNfunc.Tag = "fun";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(37, 460);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(254, 16);
            this.label3.TabIndex = 1000;
            this.label3.Tag = "When the above option is chosen, then the number of deaths incurred by the \"carrying capacity\" truncation will be the proportion by which the criteria exceeds K. ";
            this.label3.Text = "Population variable to be tested against K";
            // 
            // chk_Kadults
            // 
            this.chk_Kadults.AutoSize = true;
            this.chk_Kadults.Location = new System.Drawing.Point(16, 434);
            this.chk_Kadults.Margin = new System.Windows.Forms.Padding(4);
            this.chk_Kadults.Name = "chk_Kadults";
            this.chk_Kadults.Size = new System.Drawing.Size(446, 20);
            this.chk_Kadults.TabIndex = 7;
            this.chk_Kadults.Tag = "Carrying capacity can be set to be a limitation on any population parameter -- such as # adult females (\'F\') -- rather than the population size, N.";
            this.chk_Kadults.Text = "Implement K based on a limit on some population variable other than N";
            this.chk_Kadults.UseVisualStyleBackColor = true;
            this.chk_Kadults.CheckedChanged += new System.EventHandler(this.chk_Kadults_CheckedChanged);
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label4.Location = new System.Drawing.Point(729, 388);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.MaximumSize = new System.Drawing.Size(800, 123);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(315, 102);
            this.label4.TabIndex = 1000;
            this.label4.Text = resources.GetString("label4.Text");
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(348, 525);
            this.label39.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(228, 16);
            this.label39.TabIndex = 1000;
            this.label39.Tag = "";
            this.label39.Text = "(use negative for dynamic; 0 for none)";
            // 
            // txt_KPriority
            // 
            this.txt_KPriority.Enabled = false;
            this.txt_KPriority.Location = new System.Drawing.Point(288, 522);
            this.txt_KPriority.Margin = new System.Windows.Forms.Padding(4);
            this.txt_KPriority.Name = "txt_KPriority";
            this.txt_KPriority.Size = new System.Drawing.Size(51, 22);
            this.txt_KPriority.TabIndex = 122;
            this.txt_KPriority.Tag = "int";
            this.txt_KPriority.Text = "0";
            this.txt_KPriority.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // chkPriorityK
            // 
            this.chkPriorityK.AutoSize = true;
            this.chkPriorityK.Location = new System.Drawing.Point(17, 524);
            this.chkPriorityK.Margin = new System.Windows.Forms.Padding(4);
            this.chkPriorityK.Name = "chkPriorityK";
            this.chkPriorityK.Size = new System.Drawing.Size(251, 20);
            this.chkPriorityK.TabIndex = 11;
            this.chkPriorityK.Tag = "";
            this.chkPriorityK.Text = "Prioritize K truncation based on ISvar: ";
            this.chkPriorityK.UseVisualStyleBackColor = true;
            this.chkPriorityK.CheckedChanged += new System.EventHandler(this.chkPriorityK_CheckedChanged);
            // 
            // txt_KAllow
            // 
            this.txt_KAllow.Enabled = false;
            this.txt_KAllow.Location = new System.Drawing.Point(439, 489);
            this.txt_KAllow.Margin = new System.Windows.Forms.Padding(4);
            this.txt_KAllow.Name = "txt_KAllow";
            this.txt_KAllow.Size = new System.Drawing.Size(493, 22);
            this.txt_KAllow.TabIndex = 10;
            this.txt_KAllow.Tag = "fun";
            this.txt_KAllow.Text = "1";
            this.txt_KAllow.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // chk_AllowK
            // 
            this.chk_AllowK.AutoSize = true;
            this.chk_AllowK.Location = new System.Drawing.Point(17, 492);
            this.chk_AllowK.Margin = new System.Windows.Forms.Padding(4);
            this.chk_AllowK.Name = "chk_AllowK";
            this.chk_AllowK.Size = new System.Drawing.Size(383, 20);
            this.chk_AllowK.TabIndex = 9;
            this.chk_AllowK.Tag = "";
            this.chk_AllowK.Text = "During K truncation, remove only individuals meeting criteria:";
            this.chk_AllowK.UseVisualStyleBackColor = true;
            this.chk_AllowK.CheckedChanged += new System.EventHandler(this.chk_AllowK_CheckedChanged);
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label5.Location = new System.Drawing.Point(653, 525);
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
            this.Size = new System.Drawing.Size(1067, 600);
            ((System.ComponentModel.ISupportInitialize)(this.fg_ChangeK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_K)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// No assignment to components appears in InitializeComponent, so it stays null and Dispose
        /// skips disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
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
