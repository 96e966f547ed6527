/*
 * Builds the harvest input page for one scenario. Three grids each get one column per population:
 * a settings grid, and female and male grids holding per-age harvest amounts. Each row's last,
 * hidden column holds a tag string such as "harvStart|int,1", naming a scenario field with a type
 * and bounds. An InputPage built over this control loads the values with GetVals in the
 * constructor, and UpdateVPJ writes them back with SetVals before calling Scene.updateHarvest.
 * Columns of populations not harvested are shaded grey, and the shared init flag stops the two
 * ISHarvest handlers from setting each other off.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Windows.Forms;

namespace Vortex10
{
    public class ctrlHarvest : UserControl, InputPageControl
    {
        private vortex10lib.Scenario Scene;
        private InputPage Ip;
        private CellStyle shaded;
        private CellStyle unshaded;
        /// <summary>
        /// True while code itself changes chkISHarvest or txt_ISHarvest, so their change handlers
        /// return at once instead of reacting to each other.
        /// </summary>
        private bool init;
        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label4;
        private C1FlexGrid fg_Female;
        private C1FlexGrid fg_Male;
        private Label label2;
        private TextBox txt_translocateSurv;
        private Label label3;
        private CheckBox chk_translocateFlag;
        private Label label9;
        private TextBox txt_HarvestNotes;
        private C1FlexGrid fg_Harvest;
        private TextBox txt_ISHarvest;
        private CheckBox chkISHarvest;
        public ctrlHarvest(vortex10lib.Scenario scene)
        {
            this.InitializeComponent();
            this.Scene = scene;
            // init is raised so that setting Checked here does not run
            // chkISHarvest_CheckedChanged, which would overwrite the text with "0" when unchecked.
            init = true;
            if (scene.ISHarvest > 0)
            {
                chkISHarvest.Checked = true;
                txt_ISHarvest.Enabled = true;
            }
            else
            {
                chkISHarvest.Checked = false;
                txt_ISHarvest.Enabled = false;
            }
            init = false;
            // Column 0 holds row labels, columns 1..nPops hold populations, and the last column
            // holds tags; for example, nPops = 3 gives 5 columns with tags in column 4.
            this.fg_Harvest.Cols.Count = this.fg_Female.Cols.Count = this.fg_Male.Cols.Count = scene.nPops + 2;
            this.fg_Harvest.Cols[this.fg_Harvest.Cols.Count - 1].Visible = this.fg_Female.Cols[this.fg_Female.Cols.Count - 1].Visible = this.fg_Male.Cols[this.fg_Male.Cols.Count - 1].Visible = false; // hide the last col (used for tagging).
            // Column ip shows population ip - 1 because column 0 is the label column.
            for (int ip = 1; ip <= scene.nPops; ip++)
            {
                this.fg_Harvest[0, ip] = scene.pops[ip - 1].name;
                this.fg_Female[0, ip] = scene.pops[ip - 1].name;
                this.fg_Male[0, ip] = scene.pops[ip - 1].name;
            }
            if (scene.mp == vortex10lib.MateSystem.Hermaphroditic)
            {
                this.fg_Male.Visible = false;
                this.label2.Visible = false;
            }
            else
            {
                this.fg_Male.Visible = true;
                this.label2.Visible = true;
            }
            this.fg_Harvest[1, 0] = "Population harvested?"; this.fg_Harvest[1, this.fg_Harvest.Cols.Count - 1] = "harvest|bool";
            this.fg_Harvest[2, 0] = "First year of harvest"; this.fg_Harvest[2, this.fg_Harvest.Cols.Count - 1] = "harvStart|int,1";
            this.fg_Harvest[3, 0] = "Last year of harvest"; this.fg_Harvest[3, this.fg_Harvest.Cols.Count - 1] = "harvEnd|int,1";
            this.fg_Harvest[4, 0] = "Interval between harvests"; this.fg_Harvest[4, this.fg_Harvest.Cols.Count - 1] = "harvIncr|int,1";
            this.fg_Harvest[5, 0] = "Optional criteria for harvest"; this.fg_Harvest[5, this.fg_Harvest.Cols.Count - 1] = "hdensfun|fun";
            this.fg_Harvest[6, 0] = "Optional criteria for individuals"; this.fg_Harvest[6, this.fg_Harvest.Cols.Count - 1] = "hcritfun|fun";
            // Row 0 is the header and rows 1..fba are age classes; for example, fba = 3 gives "age
            // 1 to 2", "age 2 to 3" and "after age 3" in rows 1 to 3.
            this.fg_Female.Rows.Count = scene.fba + 1;
            this.fg_Male.Rows.Count = scene.mba + 1;
            for (int ia = 1; ia < scene.fba; ia++)
            {
                this.fg_Female[ia, 0] = "Harvest from age " + ia.ToString() + " to " + (ia + 1).ToString();
                this.fg_Female[ia, this.fg_Female.Cols.Count - 1] = "hffun[" + ia.ToString() + "]|fun,0,100";
            }
            this.fg_Female[scene.fba, 0] = "Harvest from after age " + scene.fba.ToString();
            this.fg_Female[scene.fba, this.fg_Female.Cols.Count - 1] = "hffun[" + scene.fba.ToString() + "]|fun,0,100";
            if (scene.mp != vortex10lib.MateSystem.Hermaphroditic)
            {
                for (int ia = 1; ia < scene.mba; ia++)
                {
                    this.fg_Male[ia, 0] = "Harvest from age " + ia.ToString() + " to " + (ia + 1).ToString();
                    this.fg_Male[ia, this.fg_Male.Cols.Count - 1] = "hmfun[" + ia.ToString() + "]|fun,0,100";
                }
                this.fg_Male[scene.mba, 0] = "Harvest from after age " + scene.mba.ToString();
                this.fg_Male[scene.mba, this.fg_Male.Cols.Count - 1] = "hmfun[" + scene.mba.ToString() + "]|fun,0,100";
            }
            // Inserting at row 1 pushes the existing age rows down by one, so the age-0 row comes
            // first. The index taken from fg_Harvest equals fg_Female's last column because all
            // three grids were given the same column count.
            if (scene.EnableAge0Harvest)
            {
                this.fg_Female.Rows.Insert(1);
                this.fg_Female[1, 0] = "Harvest from age 0 to 1";
                this.fg_Female[1, this.fg_Harvest.Cols.Count - 1] = "hffun[0]|fun,0,100";
                if (scene.mp != vortex10lib.MateSystem.Hermaphroditic)
                {
                    this.fg_Male.Rows.Insert(1);
                    this.fg_Male[1, 0] = "Harvest from age 0 to 1";
                    this.fg_Male[1, this.fg_Male.Cols.Count - 1] = "hmfun[0]|fun,0,100";
                }
            }
            // Built only after every grid label and tag is in place, so GetVals sees the final row
            // layout.
            this.Ip = new InputPage(this, scene);
            this.Ip.GetVals();
            // Sets the enabled state from the loaded value directly, because if loading leaves the
            // checkbox unchanged no CheckedChanged event fires.
            this.txt_translocateSurv.Enabled = this.chk_translocateFlag.Checked;

            // save shaded style
            shaded = this.fg_Male.Styles.Add("shaded");
            shaded.BackColor = System.Drawing.Color.LightGray;

            unshaded = this.fg_Male.Styles.Add("unshaded");
            unshaded.BackColor = System.Drawing.Color.White;

            // Here ip is zero-based, so population ip maps to grid column ip + 1 in all three
            // grids.
            for (int ip = 0; ip < scene.nPops; ip++)
            {
                if (scene.pops[ip].harvest)
                {
                    this.fg_Male.Cols[ip + 1].Style = unshaded;
                    this.fg_Female.Cols[ip + 1].Style = unshaded;
                    this.fg_Harvest.Cols[ip + 1].Style = unshaded;
                }
                else
                {
                    this.fg_Male.Cols[ip + 1].Style = shaded;
                    this.fg_Female.Cols[ip + 1].Style = shaded;
                    this.fg_Harvest.Cols[ip + 1].Style = shaded;
                }
            }
            // The lite mode hides the translocation and ISHarvest inputs.
            if (scene.vpj.VLite)
            {
                this.chk_translocateFlag.Visible = false;
                this.chkISHarvest.Visible = false;
                this.txt_ISHarvest.Visible = false;
                this.txt_translocateSurv.Visible = false;
                this.label3.Visible = false;
            }
        }
        /// <summary>
        /// Returns false only when SetVals succeeds and updateHarvest leaves v10Error set to
        /// something other than "OK". The error is reset to "OK" before it is shown, so the next
        /// call starts clean. If SetVals fails, the method returns true without updating.
        /// </summary>
        public bool UpdateVPJ()
        {
            if (Ip.SetVals())
            {
                Scene.updateHarvest();
                if (Scene.vpj.v10Error != "OK")
                {
                    string errItem = Scene.vpj.v10Error;
                    Scene.vpj.v10Error = "OK";
                    System.Windows.Forms.MessageBox.Show(errItem, "Error");
                    return false;
                }
            }
            return true;
        }
        private void txt_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Writes the result to both e.Cancel, which keeps focus in the box, and
            // Scene.vpj.badValue.
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateTextBox((TextBox)sender);
        }
        private void fg_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            // Shared by all three grids; validation is done per edited row.
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateFlexGrid((C1FlexGrid)sender, e.Row);
        }
        private void chk_translocateFlag_CheckedChanged(object sender, EventArgs e)
        {
            this.txt_translocateSurv.Enabled = this.chk_translocateFlag.Checked;
        }

        /// <summary>
        /// Reads row 1 of the column whatever cell raised the event. Of the tags set in the
        /// constructor, only that row is a "bool".
        /// </summary>
        private void fg_Harvest_CellChecked(object sender, RowColEventArgs e)
        {
            if (this.fg_Harvest.GetCellCheck(1, e.Col) == CheckEnum.Checked)
            {
                this.fg_Male.Cols[e.Col].Style = this.unshaded;
                this.fg_Female.Cols[e.Col].Style = this.unshaded;
                this.fg_Harvest.Cols[e.Col].Style = this.unshaded;
            }
            else
            {
                this.fg_Male.Cols[e.Col].Style = this.shaded;
                this.fg_Female.Cols[e.Col].Style = this.shaded;
                this.fg_Harvest.Cols[e.Col].Style = this.shaded;
            }
        }

        /// <summary>
        /// Unchecking writes "0" into the box. Because init is held, txt_ISHarvest_TextChanged
        /// ignores that change.
        /// </summary>
        private void chkISHarvest_CheckedChanged(object sender, EventArgs e)
        {
            if (this.init) return;
            init = true;
            if (chkISHarvest.Checked)
            {
                txt_ISHarvest.Enabled = true;
            }
            else
            {
                this.txt_ISHarvest.Text = "0";
                txt_ISHarvest.Enabled = false;
            }
            init = false;
        }

        /// <summary>
        /// Only the exact text "0" unchecks and disables the box; text such as "00" leaves both
        /// unchanged.
        /// </summary>
        private void txt_ISHarvest_TextChanged(object sender, EventArgs e)
        {
            if (init) return;
            init = true;
            if (txt_ISHarvest.Text == "0")
            {
                chkISHarvest.Checked = false;
                txt_ISHarvest.Enabled = false;
            }
            init = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Tag strings on text boxes ("fun,0", "int,0", "string") follow the same
        /// type-and-bound form as the grids' tag column. The grid row and column counts set here
        /// are replaced by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlHarvest));
            this.label1 = new Label();
            this.label4 = new Label();
            this.fg_Female = new C1FlexGrid();
            this.fg_Male = new C1FlexGrid();
            this.label2 = new Label();
            this.txt_translocateSurv = new TextBox();
            this.label3 = new Label();
            this.chk_translocateFlag = new CheckBox();
            this.label9 = new Label();
            this.txt_HarvestNotes = new TextBox();
            this.fg_Harvest = new C1FlexGrid();
            this.txt_ISHarvest = new TextBox();
            this.chkISHarvest = new CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Female)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Male)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Harvest)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(4, 2);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(116, 31);
            this.label1.TabIndex = 1;
            this.label1.Text = "Harvest";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 312);
            this.label4.Margin = new Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(290, 16);
            this.label4.TabIndex = 5;
            this.label4.Tag = "The number of each age class to be harvested can be a function rather than an integer.";
            this.label4.Text = "Number of females of each age to be harvested";
            // 
            // fg_Female
            // 
            this.fg_Female.AllowDragging = AllowDraggingEnum.None;
            this.fg_Female.AllowSorting = AllowSortingEnum.None;
            this.fg_Female.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.fg_Female.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:208;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Female.ColumnPickerInfo.SearchMode = ColumnPickerSearchMode.None;
            this.fg_Female.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fg_Female.ColumnPickerInfo.ShowToolButton = false;
            this.fg_Female.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Female.HighLight = HighLightEnum.WithFocus;
            this.fg_Female.Location = new System.Drawing.Point(10, 332);
            this.fg_Female.Margin = new Padding(4);
            this.fg_Female.Name = "fg_Female";
            this.fg_Female.Rows.Count = 5;
            this.fg_Female.Rows.DefaultSize = 22;
            this.fg_Female.Rows.MinSize = 20;
            this.fg_Female.Size = new System.Drawing.Size(705, 159);
            this.fg_Female.StyleInfo = resources.GetString("fg_Female.StyleInfo");
            this.fg_Female.TabIndex = 6;
            this.fg_Female.Tag = "The number of each age class to be harvested can be a function rather than an integer.";
            this.fg_Female.UseCompatibleTextRendering = false;
            this.fg_Female.ValidateEdit += new ValidateEditEventHandler(this.fg_ValidateEdit);
            // 
            // fg_Male
            // 
            this.fg_Male.AllowDragging = AllowDraggingEnum.None;
            this.fg_Male.AllowSorting = AllowSortingEnum.None;
            this.fg_Male.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.fg_Male.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:200;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Male.ColumnPickerInfo.SearchMode = ColumnPickerSearchMode.None;
            this.fg_Male.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fg_Male.ColumnPickerInfo.ShowToolButton = false;
            this.fg_Male.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Male.HighLight = HighLightEnum.WithFocus;
            this.fg_Male.Location = new System.Drawing.Point(12, 515);
            this.fg_Male.Margin = new Padding(4);
            this.fg_Male.Name = "fg_Male";
            this.fg_Male.Rows.Count = 5;
            this.fg_Male.Rows.DefaultSize = 22;
            this.fg_Male.Rows.MinSize = 20;
            this.fg_Male.Size = new System.Drawing.Size(705, 184);
            this.fg_Male.StyleInfo = resources.GetString("fg_Male.StyleInfo");
            this.fg_Male.TabIndex = 8;
            this.fg_Male.Tag = "The number of each age class to be harvested can be a function rather than an integer.";
            this.fg_Male.UseCompatibleTextRendering = false;
            this.fg_Male.ValidateEdit += new ValidateEditEventHandler(this.fg_ValidateEdit);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 495);
            this.label2.Margin = new Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(279, 16);
            this.label2.TabIndex = 7;
            this.label2.Tag = "The number of each age class to be harvested can be a function rather than an integer.";
            this.label2.Text = "Number of males of each age to be harvested";
            // 
            // txt_translocateSurv
            // 
            this.txt_translocateSurv.Location = new System.Drawing.Point(481, 34);
            this.txt_translocateSurv.Margin = new Padding(4);
            this.txt_translocateSurv.Name = "txt_translocateSurv";
            this.txt_translocateSurv.Size = new System.Drawing.Size(217, 22);
            this.txt_translocateSurv.TabIndex = 27;
            this.txt_translocateSurv.Tag = "fun,0";
            this.txt_translocateSurv.Text = "100";
            this.txt_translocateSurv.Validating += new System.ComponentModel.CancelEventHandler(this.txt_Validating);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(230, 38);
            this.label3.Margin = new Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(227, 16);
            this.label3.TabIndex = 28;
            this.label3.Tag = "Under the Translocation option, this % of individuals that are \"harvested\" for translocation will survive to be placed into the last population.";
            this.label3.Text = "Percent survival during Translocation";
            // 
            // chk_translocateFlag
            // 
            this.chk_translocateFlag.AutoSize = true;
            this.chk_translocateFlag.Location = new System.Drawing.Point(11, 37);
            this.chk_translocateFlag.Margin = new Padding(4);
            this.chk_translocateFlag.Name = "chk_translocateFlag";
            this.chk_translocateFlag.Size = new System.Drawing.Size(201, 20);
            this.chk_translocateFlag.TabIndex = 26;
            this.chk_translocateFlag.Tag = resources.GetString("chk_translocateFlag.Tag");
            this.chk_translocateFlag.Text = "Implement as Translocation?";
            this.chk_translocateFlag.UseVisualStyleBackColor = true;
            this.chk_translocateFlag.CheckedChanged += new EventHandler(this.chk_translocateFlag_CheckedChanged);
            // 
            // label9
            // 
            this.label9.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(729, 27);
            this.label9.Margin = new Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(91, 16);
            this.label9.TabIndex = 30;
            this.label9.Tag = "Enter any notes for this input section.";
            this.label9.Text = "Section Notes";
            // 
            // txt_HarvestNotes
            // 
            this.txt_HarvestNotes.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txt_HarvestNotes.Location = new System.Drawing.Point(733, 54);
            this.txt_HarvestNotes.Margin = new Padding(4);
            this.txt_HarvestNotes.Multiline = true;
            this.txt_HarvestNotes.Name = "txt_HarvestNotes";
            this.txt_HarvestNotes.ScrollBars = ScrollBars.Vertical;
            this.txt_HarvestNotes.Size = new System.Drawing.Size(323, 338);
            this.txt_HarvestNotes.TabIndex = 29;
            this.txt_HarvestNotes.Tag = "string";
            // 
            // fg_Harvest
            // 
            this.fg_Harvest.AllowDragging = AllowDraggingEnum.None;
            this.fg_Harvest.AllowSorting = AllowSortingEnum.None;
            this.fg_Harvest.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.fg_Harvest.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:212;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Harvest.ColumnPickerInfo.SearchMode = ColumnPickerSearchMode.None;
            this.fg_Harvest.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fg_Harvest.ColumnPickerInfo.ShowToolButton = false;
            this.fg_Harvest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Harvest.HighLight = HighLightEnum.WithFocus;
            this.fg_Harvest.Location = new System.Drawing.Point(11, 83);
            this.fg_Harvest.Margin = new Padding(4);
            this.fg_Harvest.Name = "fg_Harvest";
            this.fg_Harvest.Rows.Count = 7;
            this.fg_Harvest.Rows.DefaultSize = 22;
            this.fg_Harvest.Rows.MinSize = 20;
            this.fg_Harvest.Size = new System.Drawing.Size(705, 225);
            this.fg_Harvest.StyleInfo = resources.GetString("fg_Harvest.StyleInfo");
            this.fg_Harvest.TabIndex = 0;
            this.fg_Harvest.Tag = "Specify the years and conditions under which harvest will occur.";
            this.fg_Harvest.UseCompatibleTextRendering = false;
            this.fg_Harvest.ValidateEdit += new ValidateEditEventHandler(this.fg_ValidateEdit);
            this.fg_Harvest.CellChecked += new RowColEventHandler(this.fg_Harvest_CellChecked);
            // 
            // txt_ISHarvest
            // 
            this.txt_ISHarvest.Enabled = false;
            this.txt_ISHarvest.Location = new System.Drawing.Point(244, 57);
            this.txt_ISHarvest.Margin = new Padding(4);
            this.txt_ISHarvest.Name = "txt_ISHarvest";
            this.txt_ISHarvest.Size = new System.Drawing.Size(51, 22);
            this.txt_ISHarvest.TabIndex = 32;
            this.txt_ISHarvest.Tag = "int,0";
            this.txt_ISHarvest.Text = "1";
            this.txt_ISHarvest.TextAlign = HorizontalAlignment.Center;
            this.txt_ISHarvest.TextChanged += new EventHandler(this.txt_ISHarvest_TextChanged);
            // 
            // chkISHarvest
            // 
            this.chkISHarvest.AutoSize = true;
            this.chkISHarvest.Location = new System.Drawing.Point(12, 60);
            this.chkISHarvest.Margin = new Padding(4);
            this.chkISHarvest.Name = "chkISHarvest";
            this.chkISHarvest.Size = new System.Drawing.Size(213, 20);
            this.chkISHarvest.TabIndex = 31;
            this.chkISHarvest.Tag = "This option can be used, for example, to contracept a fixed number of individuals each year";
            this.chkISHarvest.Text = "Use \"Harvest\" to set to 0 ISvar: ";
            this.chkISHarvest.UseVisualStyleBackColor = true;
            this.chkISHarvest.CheckedChanged += new EventHandler(this.chkISHarvest_CheckedChanged);
            // 
            // ctrlHarvest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chkISHarvest);
            this.Controls.Add(this.txt_ISHarvest);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txt_HarvestNotes);
            this.Controls.Add(this.txt_translocateSurv);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.chk_translocateFlag);
            this.Controls.Add(this.fg_Male);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.fg_Female);
            this.Controls.Add(this.fg_Harvest);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Margin = new Padding(4);
            this.Name = "ctrlHarvest";
            this.Size = new System.Drawing.Size(1067, 715);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Female)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Male)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Harvest)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
