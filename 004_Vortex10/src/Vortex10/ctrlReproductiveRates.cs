/*
 * A WinForms page for editing reproductive-rate inputs for each population, spread over four
 * grids: the percent of adult females breeding and its SD, the distribution of broods per year,
 * and offspring per brood, given either as a normal mean and SD or as an explicit percent
 * distribution. Every grid has a label column 0, one column per population and a hidden last
 * column whose cells hold a per-row string that the InputPage works with. The constructor must
 * fill these hidden strings before it builds the InputPage and calls GetVals. SetMissingDistValues
 * keeps each distribution column summing to 100, both on load and after every edit. The two radio
 * buttons choose which offspring grid is enabled and shaded.
 */
namespace Vortex10
{
    using C1.Win.C1FlexGrid;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using vortex10lib;

    public class ctrlReproductiveRates : System.Windows.Forms.UserControl, InputPageControl
    {
        private IContainer components;
        private InputPage Ip;
        private Label label1;
        private Label label2;
        private Label label4;
        private Label label9;
        private C1FlexGrid fg_BroodDist;
        private C1FlexGrid fg_Main;
        private C1FlexGrid fg_Normal;
        private C1FlexGrid fg_Specify;
        private CellStyle shaded;
        private Scenario Scene;
        private CellStyle unshaded;
        private RadioButton radio_useNormal;
        private RadioButton radio_useFullDistr;
        private TextBox txt_ReproRatesNotes;

        public ctrlReproductiveRates(Scenario scene)
        {
            this.InitializeComponent();
            this.Scene = scene;
            this.shaded = this.fg_Specify.Styles.Add("shaded");
            this.shaded.BackColor = Color.LightGray;
            this.unshaded = this.fg_Specify.Styles.Add("unshaded");
            this.unshaded.BackColor = Color.White;
            // Column count is nPops + 2: column 0 holds row labels, columns 1..nPops hold
            // populations, and the last column is hidden. For example, nPops = 2 gives 4 columns,
            // with the hidden one at index 3.
            this.fg_Main.Cols.Count = this.fg_BroodDist.Cols.Count = this.fg_Normal.Cols.Count = this.fg_Specify.Cols.Count = scene.nPops + 2;
            this.fg_Main.Cols[this.fg_Main.Cols.Count - 1].Visible = this.fg_BroodDist.Cols[this.fg_BroodDist.Cols.Count - 1].Visible = this.fg_Normal.Cols[this.fg_Normal.Cols.Count - 1].Visible = this.fg_Specify.Cols[this.fg_Specify.Cols.Count - 1].Visible = false;
            int col = 1;
            while (col <= scene.nPops)
            {
                this.fg_Main[0, col] = scene.pops[col - 1].name;
                this.fg_BroodDist[0, col] = scene.pops[col - 1].name;
                this.fg_Normal[0, col] = scene.pops[col - 1].name;
                this.fg_Specify[0, col] = scene.pops[col - 1].name;
                col++;
            }
            this.fg_Main[1, 0] = "% adult females breeding";
            this.fg_Main[1, this.fg_Main.Cols.Count - 1] = "reprofun|fun,0,100";
            this.fg_Main[2, 0] = "SD in % breeding due to EV";
            this.fg_Main[2, this.fg_Main.Cols.Count - 1] = "reprovarfun|fun,0,100";
            // The header row plus one row for each count 0..maxBroods. For example, maxBroods = 3
            // gives 5 rows, and row 4 ("3 Broods") is the computed remainder row locked below.
            this.fg_BroodDist.Rows.Count = scene.maxBroods + 2;
            int i = 0;
            while (i <= scene.maxBroods)
            {
                this.fg_BroodDist[i + 1, 0] = i.ToString() + " Broods";
                this.fg_BroodDist[i + 1, this.fg_BroodDist.Cols.Count - 1] = "broods[" + i.ToString() + "]|fun,0,100";
                this.fg_BroodDist.Rows[i + 1].AllowEditing = true;
                i++;
            }
            // The last row is filled by SetMissingDistValues, so the user cannot edit it.
            this.fg_BroodDist.Rows[this.fg_BroodDist.Rows.Count - 1].AllowEditing = false;
            this.fg_Normal[1, 0] = "Mean";
            this.fg_Normal[1, this.fg_Normal.Cols.Count - 1] = "litmeanfun|fun,0,100";
            this.fg_Normal[2, 0] = "Standard Dev";
            this.fg_Normal[2, this.fg_Normal.Cols.Count - 1] = "litsdfun|fun,0,100";
            // There is no zero-offspring row: rows 1..maxLitSize map to 1..maxLitSize offspring,
            // and the final row takes the computed remainder.
            this.fg_Specify.Rows.Count = this.Scene.maxLitSize + 1;
            int row = 1;
            while (row <= this.Scene.maxLitSize)
            {
                this.fg_Specify[row, 0] = row.ToString() + " Offspring";
                this.fg_Specify[row, this.fg_Specify.Cols.Count - 1] = "litsz[" + row.ToString() + "]|fun,0,100";
                row++;
            }
            // The hidden-column strings are already in place at this point. The missing-value pass
            // below runs after GetVals so that it works on the loaded values.
            this.Ip = new InputPage(this, scene);
            this.Ip.GetVals();
            int j = 1;
            // Stops before the hidden last column.
            while (j < (this.fg_Specify.Cols.Count - 1))
            {
                this.SetMissingDistValues(this.fg_Specify, j);
                j++;
            }
            int pop = 0;
            while (pop < scene.nPops)
            {
                if (scene.useFullDistr)
                {
                    this.fg_Specify.Cols[pop + 1].Style = this.unshaded;
                    this.fg_Normal.Cols[pop + 1].Style = this.shaded;
                }
                else
                {
                    this.fg_Specify.Cols[pop + 1].Style = this.shaded;
                    this.fg_Normal.Cols[pop + 1].Style = this.unshaded;
                }
                this.SetMissingDistValues(this.fg_BroodDist, pop + 1);
                pop++;
            }
            // Specify rows are made editable only in full-distribution mode; the remainder row
            // stays locked.
            if (scene.useFullDistr)
            {
                int k = 1;
                while (k <= this.Scene.maxLitSize)
                {
                    this.fg_Specify.Rows[k].AllowEditing = true;
                    k++;
                }
                this.fg_Specify.Rows[this.fg_Specify.Rows.Count - 1].AllowEditing = false;
            }
        }

        /// <summary>
        /// Returns false only when SetVals succeeds and updateReproductiveRates then fails. In that
        /// case the vpj error is shown and reset to "OK". When SetVals returns false, the update is
        /// skipped and the method returns true.
        /// </summary>
        public bool UpdateVPJ()
        {
            if (this.Ip.SetVals() && !this.Scene.updateReproductiveRates())
            {
                MessageBox.Show(this.Scene.vpj.v10Error, "Error");
                this.Scene.vpj.v10Error = "OK";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sums every row except the header and the last row, writing "0.0" into blank cells, then
        /// sets the last row to 100 minus the sum. If the sum is over 100, the last row becomes 0
        /// and the excess is taken from data rows starting at the bottom. For example, with 70, 40,
        /// 5 the sum is 115 and the excess is 15: the 5 becomes 0, then the 40 becomes 30.
        /// </summary>
        private void SetMissingDistValues(C1FlexGrid fg, int col)
        {
            bool flag = false;
            double num2 = 0.0;
            int row = 1;
            while (row < (fg.Rows.Count - 1))
            {
                if ((fg[row, col] != null) && (fg[row, col].ToString() != ""))
                {
                    try
                    {
                        num2 += Convert.ToDouble(fg[row, col]);
                    }
                    catch
                    {
                        // A non-numeric cell is left out of the sum and marks the remainder "=fn".
                        // The flag then keeps that marker from being overwritten below.
                        fg[fg.Rows.Count - 1, col] = "=fn";
                        flag = true;
                    }
                }
                else
                {
                    fg[row, col] = "0.0";
                }
                row++;
            }
            // Rounding drops floating-point noise, so a sum like 100.000000000001 is not treated
            // as an excess.
            num2 = Math.Round(num2, 8);
            if (num2 <= 100.0)
            {
                if (!flag)
                {
                    fg[fg.Rows.Count - 1, col] = 100.0 - num2;
                }
            }
            else
            {
                if (!flag)
                {
                    fg[fg.Rows.Count - 1, col] = 0.0;
                }
                double num3 = num2 - 100.0;
                int num5 = fg.Rows.Count - 2;
                // num5 > 0 keeps the header row out of the trimming. Cells that cannot be parsed
                // are passed over.
                while ((num3 > 0.0) && (num5 > 0))
                {
                    double num4;
                    try
                    {
                        num4 = Convert.ToDouble(fg[num5, col]);
                    }
                    catch
                    {
                        num5--;
                        continue;
                    }
                    if (num4 >= num3)
                    {
                        fg[num5, col] = num4 - num3;
                        num3 = 0.0;
                    }
                    else
                    {
                        fg[num5, col] = 0.0;
                        num3 -= num4;
                        num5--;
                    }
                }
            }
        }

        private void txt_Validating(object sender, CancelEventArgs e)
        {
            // badValue mirrors the cancel flag, so the scenario knows whether a bad entry is
            // pending.
            this.Scene.vpj.badValue = e.Cancel = !InputPage.ValidateTextBox((TextBox)sender);
        }

        private void fg_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            // Validation is done per row, so the grid passed in and e.Row decide which rule
            // applies.
            this.Scene.vpj.badValue = e.Cancel = !InputPage.ValidateFlexGrid((C1FlexGrid)sender, e.Row);
        }

        /// <summary>
        /// Both radio buttons share this handler. It swaps which offspring grid is enabled and
        /// which columns are shaded, and in full mode it reopens the Specify rows while keeping the
        /// remainder row locked.
        /// </summary>
        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            this.fg_Normal.Enabled = this.radio_useNormal.Checked;
            this.fg_Specify.Enabled = this.radio_useFullDistr.Checked;
            if (this.radio_useFullDistr.Checked)
            {
                for (int col = 0; col < this.Scene.nPops; col++)
                {
                    this.fg_Specify.Cols[col + 1].Style = this.unshaded;
                    this.fg_Normal.Cols[col + 1].Style = this.shaded;
                }
                for (int col = 1; col <= this.Scene.maxLitSize; col++)
                {
                    this.fg_Specify.Rows[col].AllowEditing = true;
                }
                this.fg_Specify.Rows[this.fg_Specify.Rows.Count - 1].AllowEditing = false;
            }
            else
            {
                for (int col = 0; col < this.Scene.nPops; col++)
                {
                    this.fg_Specify.Cols[col + 1].Style = this.shaded;
                    this.fg_Normal.Cols[col + 1].Style = this.unshaded;
                }
            }
        }

        private void fg_Specify_AfterEdit(object sender, RowColEventArgs e)
        {
            // Recomputes only the edited column's remainder row.
            this.SetMissingDistValues(this.fg_Specify, e.Col);
        }

        private void ctrlReproductiveRates_Resize(object sender, EventArgs e)
        {
            // Each offspring grid takes half the width less 15 px, and Specify sits 10 px to the
            // right of Normal.
            this.fg_Normal.Width = (this.Width / 2) - 15;
            this.fg_Specify.Width = (this.Width / 2) - 15;
            this.fg_Specify.Left = this.fg_Normal.Right + 10;
            this.radio_useFullDistr.Left = this.fg_Specify.Left;
        }

        private void fg_BroodDist_AfterEdit(object sender, RowColEventArgs e)
        {
            // Keeps the edited brood column summing to 100.
            this.SetMissingDistValues(this.fg_BroodDist, e.Col);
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
        /// The row and column counts set here are placeholders: the constructor resizes every
        /// grid's columns and the brood and offspring grids' rows to fit the scenario.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Vortex10.ctrlReproductiveRates));
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.radio_useNormal = new RadioButton();
            this.radio_useFullDistr = new RadioButton();
            this.fg_Normal = new C1FlexGrid();
            this.fg_BroodDist = new C1FlexGrid();
            this.fg_Main = new C1FlexGrid();
            this.label9 = new System.Windows.Forms.Label();
            this.txt_ReproRatesNotes = new System.Windows.Forms.TextBox();
            this.fg_Specify = new C1FlexGrid();
            this.fg_Normal.BeginInit();
            this.fg_BroodDist.BeginInit();
            this.fg_Main.BeginInit();
            this.fg_Specify.BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 15.75f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, (byte)0);
            this.label1.Location = new Point(3, 10);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0xdb, 0x19);
            this.label1.TabIndex = 1;
            this.label1.Text = "Reproductive Rates";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(5, 0x9d);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x170, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Distribution of broods per year (enter as percents; last row filled automatically)";
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.label2.Location = new Point(5, 320);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x182, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Specify the distribution of number of offspring per female per brood";
            this.radio_useNormal.AutoSize = true;
            this.radio_useNormal.Location = new Point(5, 0x155);
            this.radio_useNormal.Name = "radio_useNormal";
            this.radio_useNormal.Size = new Size(0x83, 0x11);
            this.radio_useNormal.TabIndex = 8;
            this.radio_useNormal.TabStop = true;
            this.radio_useNormal.Tag = "With this option, the brood sizes will be sampled from the specified normal distribution.";
            this.radio_useNormal.Text = "Use normal distribution";
            this.radio_useNormal.UseVisualStyleBackColor = true;
            this.radio_useNormal.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            this.radio_useFullDistr.AutoSize = true;
            this.radio_useFullDistr.Location = new Point(0x187, 0x155);
            this.radio_useFullDistr.Name = "radio_useFullDistr";
            this.radio_useFullDistr.Size = new Size(0x16b, 0x11);
            this.radio_useFullDistr.TabIndex = 9;
            this.radio_useFullDistr.TabStop = true;
            this.radio_useFullDistr.Tag = "As an alternative to sampling from a normal distribution, you can specify the percent of broods of each possible size.";
            this.radio_useFullDistr.Text = "Specify exact distribution (enter as percents; last row filled automatically)";
            this.radio_useFullDistr.UseVisualStyleBackColor = true;
            this.radio_useFullDistr.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            this.fg_Normal.AllowDragging = AllowDraggingEnum.None;
            this.fg_Normal.AllowSorting = AllowSortingEnum.None;
            this.fg_Normal.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:81;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Normal.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.fg_Normal.HighLight = HighLightEnum.Always;
            this.fg_Normal.Location = new Point(2, 0x16d);
            this.fg_Normal.Name = "fg_Normal";
            this.fg_Normal.Rows.Count = 3;
            this.fg_Normal.Rows.DefaultSize = 0x13;
            this.fg_Normal.Rows.MinSize = 20;
            this.fg_Normal.Size = new Size(0x17f, 0x59);
            this.fg_Normal.StyleInfo = resources.GetString("fg_Normal.StyleInfo");
            this.fg_Normal.TabIndex = 10;
            this.fg_Normal.ValidateEdit += new ValidateEditEventHandler(this.fg_ValidateEdit);
            this.fg_BroodDist.AllowDragging = AllowDraggingEnum.None;
            this.fg_BroodDist.AllowSorting = AllowSortingEnum.None;
            this.fg_BroodDist.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.fg_BroodDist.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:94;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_BroodDist.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.fg_BroodDist.HighLight = HighLightEnum.Always;
            this.fg_BroodDist.Location = new Point(8, 0xb6);
            this.fg_BroodDist.Name = "fg_BroodDist";
            this.fg_BroodDist.Rows.Count = 5;
            this.fg_BroodDist.Rows.DefaultSize = 0x13;
            this.fg_BroodDist.Rows.MinSize = 20;
            this.fg_BroodDist.Size = new Size(530, 0x7c);
            this.fg_BroodDist.StyleInfo = resources.GetString("fg_BroodDist.StyleInfo");
            this.fg_BroodDist.TabIndex = 6;
            this.fg_BroodDist.Tag = "Note that the distribution of numbers of broods is among those females that are specified as breeders for the year (above).";
            this.fg_BroodDist.AfterEdit += new RowColEventHandler(this.fg_BroodDist_AfterEdit);
            this.fg_BroodDist.ValidateEdit += new ValidateEditEventHandler(this.fg_ValidateEdit);
            this.fg_Main.AllowDragging = AllowDraggingEnum.None;
            this.fg_Main.AllowSorting = AllowSortingEnum.None;
            this.fg_Main.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.fg_Main.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:167;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Main.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.fg_Main.HighLight = HighLightEnum.Always;
            this.fg_Main.Location = new Point(8, 0x2c);
            this.fg_Main.Name = "fg_Main";
            this.fg_Main.Rows.Count = 3;
            this.fg_Main.Rows.DefaultSize = 0x13;
            this.fg_Main.Rows.MinSize = 0x16;
            this.fg_Main.Size = new Size(530, 100);
            this.fg_Main.StyleInfo = resources.GetString("fg_Main.StyleInfo");
            this.fg_Main.TabIndex = 0;
            this.fg_Main.Tag = "Specify the probability that an adult female will reproduce in a year.";
            this.fg_Main.ValidateEdit += new ValidateEditEventHandler(this.fg_ValidateEdit);
            this.label9.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label9.AutoSize = true;
            this.label9.Location = new Point(0x22a, 20);
            this.label9.Name = "label9";
            this.label9.Size = new Size(0x4a, 13);
            this.label9.TabIndex = 0x18;
            this.label9.Tag = "Enter any notes for this input section.";
            this.label9.Text = "Section Notes";
            this.txt_ReproRatesNotes.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txt_ReproRatesNotes.Location = new Point(0x21f, 0x2c);
            this.txt_ReproRatesNotes.Multiline = true;
            this.txt_ReproRatesNotes.Name = "txt_ReproRatesNotes";
            this.txt_ReproRatesNotes.ScrollBars = ScrollBars.Vertical;
            this.txt_ReproRatesNotes.Size = new Size(0xf3, 0x113);
            this.txt_ReproRatesNotes.TabIndex = 0x17;
            this.txt_ReproRatesNotes.Tag = "string";
            this.fg_Specify.AllowDragging = AllowDraggingEnum.None;
            this.fg_Specify.AllowSorting = AllowSortingEnum.None;
            this.fg_Specify.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:69;}\t1{Caption:\"Population 1\";}\t2{AllowSorting:False;Caption:\"Population 2\";AllowDragging:False;}\t";
            this.fg_Specify.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.fg_Specify.HighLight = HighLightEnum.Always;
            this.fg_Specify.Location = new Point(0x187, 0x16c);
            this.fg_Specify.Name = "fg_Specify";
            this.fg_Specify.Rows.Count = 5;
            this.fg_Specify.Rows.DefaultSize = 0x13;
            this.fg_Specify.Rows.MinSize = 20;
            this.fg_Specify.Size = new Size(0x189, 0x95);
            this.fg_Specify.StyleInfo = resources.GetString("fg_Specify.StyleInfo");
            this.fg_Specify.TabIndex = 11;
            this.fg_Specify.Tag = "Be sure to enter these values as percents.";
            this.fg_Specify.AfterEdit += new RowColEventHandler(this.fg_Specify_AfterEdit);
            this.fg_Specify.ValidateEdit += new ValidateEditEventHandler(this.fg_ValidateEdit);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.AutoScroll = true;
            base.BackColor = Color.White;
            base.Controls.Add(this.label9);
            base.Controls.Add(this.txt_ReproRatesNotes);
            base.Controls.Add(this.fg_Specify);
            base.Controls.Add(this.fg_Normal);
            base.Controls.Add(this.radio_useFullDistr);
            base.Controls.Add(this.radio_useNormal);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.fg_BroodDist);
            base.Controls.Add(this.fg_Main);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label1);
            base.Name = "ctrlReproductiveRates";
            base.Size = new Size(800, 0x204);
            base.Resize += new EventHandler(this.ctrlReproductiveRates_Resize);
            this.fg_Normal.EndInit();
            this.fg_BroodDist.EndInit();
            this.fg_Main.EndInit();
            this.fg_Specify.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
