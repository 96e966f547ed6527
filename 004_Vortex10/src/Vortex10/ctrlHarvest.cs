/*
 * Builds the harvest input page for one scenario. Three grids each get one column per population,
 * a caption column, and a hidden last column that holds a descriptor string for each row: a name
 * and a type, with optional bounds. The constructor sizes and captions the grids from the
 * scenario's counts. It then creates an InputPage, which fills them through GetVals, and shades
 * the columns of populations that are not harvested. UpdateVPJ writes values back through SetVals
 * and asks the scenario to update its harvest settings. The grid edit handler and the text box
 * validation handler store their result in the scenario's badValue flag.
 */
namespace Vortex10
{
    using C1.C1Report;
    using C1.Win.C1Chart;
    using C1.Win.C1FlexGrid;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using vortex10lib;

    public class ctrlHarvest : UserControl, InputPageControl
    {
        /// <summary>
        /// Both styles are added to fg_Male's style collection but are assigned to columns of all
        /// three grids.
        /// </summary>
        private CellStyle shaded;
        private IContainer components;
        private C1FlexGrid fg_Female;
        private C1FlexGrid fg_Harvest;
        private C1FlexGrid fg_Male;
        private InputPage Ip;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label9;
        private CheckBox chk_translocateFlag;
        private Scenario Scene;
        private TextBox txt_HarvestNotes;
        private TextBox txt_translocateSurv;
        private CellStyle unshaded;

        public ctrlHarvest(Scenario scene)
        {
            int i;
            int j;
            this.InitializeComponent();
            this.Scene = scene;
            // Column 0 holds the row captions, columns 1 to nPops hold the populations, and the
            // last column is hidden and holds descriptors; for example, nPops 3 gives 5 columns,
            // with populations in 1 to 3 and descriptors in 4.
            this.fg_Harvest.Cols.Count = this.fg_Female.Cols.Count = this.fg_Male.Cols.Count = scene.nPops + 2;
            this.fg_Harvest.Cols[this.fg_Harvest.Cols.Count - 1].Visible = this.fg_Female.Cols[this.fg_Female.Cols.Count - 1].Visible = this.fg_Male.Cols[this.fg_Male.Cols.Count - 1].Visible = false;
            for (i = 1; i <= scene.nPops; i++)
            {
                this.fg_Harvest[0, i] = scene.pops[i - 1].name;
                this.fg_Female[0, i] = scene.pops[i - 1].name;
                this.fg_Male[0, i] = scene.pops[i - 1].name;
            }
            // Under hermaphroditic mating the male grid and its label are hidden, and the male
            // rows are never captioned.
            if (scene.mp == MateSystem.HermaphroditicMating)
            {
                this.fg_Male.Visible = false;
                this.label2.Visible = false;
            }
            else
            {
                this.fg_Male.Visible = true;
                this.label2.Visible = true;
            }
            this.fg_Harvest[1, 0] = "Population harvested?";
            this.fg_Harvest[1, this.fg_Harvest.Cols.Count - 1] = "harvest|bool";
            this.fg_Harvest[2, 0] = "First year of harvest";
            this.fg_Harvest[2, this.fg_Harvest.Cols.Count - 1] = "harvStart|int,1";
            this.fg_Harvest[3, 0] = "Last year of harvest";
            this.fg_Harvest[3, this.fg_Harvest.Cols.Count - 1] = "harvEnd|int,1";
            this.fg_Harvest[4, 0] = "Interval between harvests";
            this.fg_Harvest[4, this.fg_Harvest.Cols.Count - 1] = "harvIncr|int,1";
            this.fg_Harvest[5, 0] = "Optional criteria for harvest";
            this.fg_Harvest[5, this.fg_Harvest.Cols.Count - 1] = "hdensfun|fun";
            this.fg_Harvest[6, 0] = "Optional criteria for individuals";
            this.fg_Harvest[6, this.fg_Harvest.Cols.Count - 1] = "hcritfun|fun";
            // Row 0 is the header and rows 1 to fba are age classes; for example, fba 3 gives rows
            // "1 to 2", "2 to 3" and "after age 3", with descriptors hffun[1] to hffun[3].
            this.fg_Female.Rows.Count = scene.fba + 1;
            this.fg_Male.Rows.Count = scene.mba + 1;
            for (i = 1; i < scene.fba; i++)
            {
                this.fg_Female[i, 0] = "Harvest from age " + i.ToString() + " to " + (i + 1).ToString();
                this.fg_Female[i, this.fg_Female.Cols.Count - 1] = "hffun[" + i + "]|fun,0,100";
            }
            this.fg_Female[scene.fba, 0] = "Harvest from after age " + scene.fba.ToString();
            this.fg_Female[scene.fba, this.fg_Female.Cols.Count - 1] = "hffun[" + scene.fba + "]|fun,0,100";
            if (scene.mp != MateSystem.HermaphroditicMating)
            {
                for (j = 1; j < scene.mba; j++)
                {
                    this.fg_Male[j, 0] = "Harvest from age " + j.ToString() + " to " + (j + 1).ToString();
                    this.fg_Male[j, this.fg_Male.Cols.Count - 1] = "hmfun[" + j + "]|fun,0,100";
                }
                this.fg_Male[scene.mba, 0] = "Harvest from after age " + scene.mba.ToString();
                this.fg_Male[scene.mba, this.fg_Male.Cols.Count - 1] = "hmfun[" + scene.mba + "]|fun,0,100";
            }
            if (scene.EnableAge0Harvest)
            {
                this.fg_Female.Rows.Insert(1);
                this.fg_Female[1, 0] = "Harvest from age 0 to 1";
                this.fg_Female[1, this.fg_Harvest.Cols.Count - 1] = "hffun[0]|fun,0,100";
                if (scene.mp != MateSystem.HermaphroditicMating)
                {
                    this.fg_Male.Rows.Insert(1);
                    this.fg_Male[1, 0] = "Harvest from age 0 to 1";
                    this.fg_Male[1, this.fg_Male.Cols.Count - 1] = "hmfun[0]|fun,0,100";
                }
            }
            // The InputPage is created only after every grid has its final rows and descriptors,
            // including any inserted age 0 row.
            this.Ip = new InputPage(this, scene);
            this.Ip.GetVals();
            // This matches the text box to the checkbox as loaded, whether or not the
            // CheckedChanged handler ran during loading.
            this.txt_translocateSurv.Enabled = this.chk_translocateFlag.Checked;
            this.shaded = this.fg_Male.Styles.Add("shaded");
            this.shaded.BackColor = Color.LightGray;
            this.unshaded = this.fg_Male.Styles.Add("unshaded");
            this.unshaded.BackColor = Color.White;
            // Grid column i + 1 shows pops[i], so the loop index is offset by one against the
            // columns.
            for (i = 0; i < scene.nPops; i++)
            {
                if (scene.pops[i].harvest)
                {
                    this.fg_Male.Cols[i + 1].Style = this.unshaded;
                    this.fg_Female.Cols[i + 1].Style = this.unshaded;
                    this.fg_Harvest.Cols[i + 1].Style = this.unshaded;
                }
                else
                {
                    this.fg_Male.Cols[i + 1].Style = this.shaded;
                    this.fg_Female.Cols[i + 1].Style = this.shaded;
                    this.fg_Harvest.Cols[i + 1].Style = this.shaded;
                }
            }
        }

        /// <summary>
        /// The method returns false only when SetVals succeeds and updateHarvest leaves v10Error
        /// other than "OK"; the error is shown and then reset to "OK", so it is reported once.
        /// </summary>
        public bool UpdateVPJ()
        {
            if (this.Ip.SetVals())
            {
                this.Scene.updateHarvest();
                if (this.Scene.vpj.v10Error != "OK")
                {
                    MessageBox.Show(this.Scene.vpj.v10Error, "Error");
                    this.Scene.vpj.v10Error = "OK";
                    return false;
                }
            }
            return true;
        }

        private void chk_translocateFlag_CheckedChanged(object sender, EventArgs e)
        {
            this.txt_translocateSurv.Enabled = this.chk_translocateFlag.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the checkbox in row 1 is read, whichever cell raised the event, and the same
        /// shading is then applied to that population's column in all three grids.
        /// </summary>
        private void fg_Harvest_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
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

        private void fg_ValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e)
        {
            // An invalid value cancels the edit, and badValue keeps only the latest result: true
            // after an invalid edit and false after a valid one.
            this.Scene.vpj.badValue = e.Cancel = !InputPage.ValidateFlexGrid((C1FlexGrid) sender, e.Row);
        }

        /// <summary>
        /// Sets up the layout and wires the handlers; the row and column counts given here are
        /// replaced by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ctrlHarvest));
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
            this.fg_Female.BeginInit();
            this.fg_Male.BeginInit();
            this.fg_Harvest.BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 15.75f, FontStyle.Italic | FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x5d, 0x19);
            this.label1.TabIndex = 1;
            this.label1.Text = "Harvest";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(5, 0xfe);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0xe8, 13);
            this.label4.TabIndex = 5;
            this.label4.Tag = "The number of each age class to be harvested can be a function rather than an integer.";
            this.label4.Text = "Number of females of each age to be harvested";
            this.fg_Female.AllowDragging = AllowDraggingEnum.None;
            this.fg_Female.AllowSorting = AllowSortingEnum.None;
            this.fg_Female.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.fg_Female.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:167;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Female.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.fg_Female.HighLight = HighLightEnum.Always;
            this.fg_Female.Location = new Point(8, 0x112);
            this.fg_Female.Name = "fg_Female";
            this.fg_Female.Rows.Count = 5;
            this.fg_Female.Rows.DefaultSize = 0x13;
            this.fg_Female.Rows.MinSize = 20;
            this.fg_Female.Size = new Size(530, 0x7c);
            this.fg_Female.StyleInfo = resources.GetString("fg_Female.StyleInfo");
            this.fg_Female.TabIndex = 6;
            this.fg_Female.Tag = "The number of each age class to be harvested can be a function rather than an integer.";
            this.fg_Female.ValidateEdit += new ValidateEditEventHandler(this.fg_ValidateEdit);
            this.fg_Male.AllowDragging = AllowDraggingEnum.None;
            this.fg_Male.AllowSorting = AllowSortingEnum.None;
            this.fg_Male.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.fg_Male.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:167;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Male.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.fg_Male.HighLight = HighLightEnum.Always;
            this.fg_Male.Location = new Point(8, 0x1aa);
            this.fg_Male.Name = "fg_Male";
            this.fg_Male.Rows.Count = 5;
            this.fg_Male.Rows.DefaultSize = 0x13;
            this.fg_Male.Rows.MinSize = 20;
            this.fg_Male.Size = new Size(530, 0x77);
            this.fg_Male.StyleInfo = resources.GetString("fg_Male.StyleInfo");
            this.fg_Male.TabIndex = 8;
            this.fg_Male.Tag = "The number of each age class to be harvested can be a function rather than an integer.";
            this.fg_Male.ValidateEdit += new ValidateEditEventHandler(this.fg_ValidateEdit);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(5, 0x199);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0xdf, 13);
            this.label2.TabIndex = 7;
            this.label2.Tag = "The number of each age class to be harvested can be a function rather than an integer.";
            this.label2.Text = "Number of males of each age to be harvested";
            this.txt_translocateSurv.Location = new Point(0xd4, 0x39);
            this.txt_translocateSurv.Name = "txt_translocateSurv";
            this.txt_translocateSurv.Size = new Size(0xa4, 20);
            this.txt_translocateSurv.TabIndex = 0x1b;
            this.txt_translocateSurv.Tag = "fun,0";
            this.txt_translocateSurv.Text = "100";
            this.txt_translocateSurv.Validating += new CancelEventHandler(this.txt_Validating);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0x18, 60);
            this.label3.Name = "label3";
            this.label3.Size = new Size(182, 13);
            this.label3.TabIndex = 0x1c;
            this.label3.Tag = "Under the Translocation option, this % of individuals that are \"harvested\" for translocation will survive to be placed into the last population.";
            this.label3.Text = "Percent survival during Translocation";
            this.chk_translocateFlag.AutoSize = true;
            this.chk_translocateFlag.Location = new Point(8, 0x27);
            this.chk_translocateFlag.Name = "chk_translocateFlag";
            this.chk_translocateFlag.Size = new Size(0xa1, 0x11);
            this.chk_translocateFlag.TabIndex = 0x1a;
            this.chk_translocateFlag.Tag = resources.GetString("chk_translocateFlag.Tag");
            this.chk_translocateFlag.Text = "Implement as Translocation?";
            this.chk_translocateFlag.UseVisualStyleBackColor = true;
            this.chk_translocateFlag.CheckedChanged += new EventHandler(this.chk_translocateFlag_CheckedChanged);
            this.label9.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label9.AutoSize = true;
            this.label9.Location = new Point(0x223, 0x16);
            this.label9.Name = "label9";
            this.label9.Size = new Size(0x4a, 13);
            this.label9.TabIndex = 30;
            this.label9.Tag = "Enter any notes for this input section.";
            this.label9.Text = "Section Notes";
            this.txt_HarvestNotes.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txt_HarvestNotes.Location = new Point(0x226, 0x2c);
            this.txt_HarvestNotes.Multiline = true;
            this.txt_HarvestNotes.Name = "txt_HarvestNotes";
            this.txt_HarvestNotes.ScrollBars = ScrollBars.Vertical;
            this.txt_HarvestNotes.Size = new Size(0xf3, 0x113);
            this.txt_HarvestNotes.TabIndex = 0x1d;
            this.txt_HarvestNotes.Tag = "string";
            this.fg_Harvest.AllowDragging = AllowDraggingEnum.None;
            this.fg_Harvest.AllowSorting = AllowSortingEnum.None;
            this.fg_Harvest.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.fg_Harvest.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:167;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Harvest.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.fg_Harvest.HighLight = HighLightEnum.Always;
            this.fg_Harvest.Location = new Point(8, 0x53);
            this.fg_Harvest.Name = "fg_Harvest";
            this.fg_Harvest.Rows.Count = 7;
            this.fg_Harvest.Rows.DefaultSize = 0x13;
            this.fg_Harvest.Rows.MinSize = 20;
            this.fg_Harvest.Size = new Size(530, 0xa4);
            this.fg_Harvest.StyleInfo = resources.GetString("fg_Harvest.StyleInfo");
            this.fg_Harvest.TabIndex = 0;
            this.fg_Harvest.Tag = "Specify the years and conditions under which harvest will occur.";
            this.fg_Harvest.ValidateEdit += new ValidateEditEventHandler(this.fg_ValidateEdit);
            this.fg_Harvest.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Harvest_CellChecked);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.AutoScroll = true;
            base.BackColor = Color.White;
            base.Controls.Add(this.label9);
            base.Controls.Add(this.txt_HarvestNotes);
            base.Controls.Add(this.txt_translocateSurv);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.chk_translocateFlag);
            base.Controls.Add(this.fg_Male);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.fg_Female);
            base.Controls.Add(this.fg_Harvest);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label1);
            base.Name = "ctrlHarvest";
            base.Size = new Size(800, 550);
            this.fg_Female.EndInit();
            this.fg_Male.EndInit();
            this.fg_Harvest.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void txt_Validating(object sender, CancelEventArgs e)
        {
            // This is the same pattern as the grid handler, applied to text boxes such as
            // txt_translocateSurv, whose Tag "fun,0" carries its type and bound.
            this.Scene.vpj.badValue = e.Cancel = !InputPage.ValidateTextBox((TextBox) sender);
        }
    }
}
