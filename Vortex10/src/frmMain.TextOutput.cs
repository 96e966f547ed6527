/*
 * Loads a scenario's output files from VPJ.outpath into the text boxes, grids and chart of the
 * text-output tabs. Each file is named name_scene plus an extension: .det, .out, .run or .gdist.
 * Choosing a scene fills a population or measure combo and then sets its SelectedIndex, which
 * fires a second handler. That handler reads the text or the scene index sc that the first handler
 * has just left. gdistIndex carries the chosen genetic-distance measure across scene changes. The
 * file also copies the special-settings controls into VPJ and reads cells from the per-population
 * summary arrays vData, vDataLabels, vDataGSVars and vDataPSVars.
 */
namespace Vortex10
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using C1.Win.C1Chart;
    using C1.Win.C1FlexGrid;
    using vortex10lib;

    public partial class frmMain : System.Windows.Forms.Form
    {
        // ******************
        private void btnTO_DetPrintChart_Click(object sender, System.EventArgs e)
        {
            JPUtils.PrintChart(chartTO_Det);
        }
        /// <summary>
        /// Loads the .det text for the chosen scene and lists that scene's populations so the
        /// deterministic chart can be drawn for one of them.
        /// </summary>
        private void cboTO_DetScenes_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The box and list are cleared first, so a failed read below leaves both empty instead
            // of showing the previous scene.
            txtTO_Det.Clear();
            cboTO_DetPop.Items.Clear();
            try
            {
                // With project name "proj" and scene "Base" this reads outpath\proj_Base.det.
                JPUtils.ReadFileToTextBox(VPJ.outpath + "\\" + VPJ.name + "_" + cboTO_DetScene.SelectedItem.ToString() +
                    ".det", txtTO_Det);
                vortex10lib.Scenario s = VPJ.getScene(cboTO_DetScene.SelectedItem.ToString());
                if (s != null)
                {
                    for (int i = 0; i < s.pops.Count; i++)
                    {
                        cboTO_DetPop.Items.Add(s.pops[i].name);
                    }
                }
                // Items.Clear reset the index to -1, so this change raises the population handler,
                // which parses the text loaded above. With no populations listed this line throws,
                // and the empty catch leaves the tab blank.
                cboTO_DetPop.SelectedIndex = 0;
            }
            catch { }

        }

        /// <summary>
        /// Redraws chartTO_Det as one blue line: a projection of population size over 100 years,
        /// built from lambda, N and K parsed out of the .det text.
        /// </summary>
        private void cboTO_DetPops_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                chartTO_Det.ChartGroups.Group0.ChartData.SeriesList.Clear();
                chartTO_Det.ChartArea.AxisX.Max = 100;
                chartTO_Det.ChartArea.AxisY.Min = 0;
                ChartDataSeries s = new ChartDataSeries();
                chartTO_Det.ChartGroups.Group0.ChartData.SeriesList.Add(s);
                s.SymbolStyle.Shape = SymbolShapeEnum.None;
                s.LineStyle.Thickness = 2;
                s.LineStyle.Color = System.Drawing.Color.Blue;
                // Population headers are 1-based, so combo index 0 finds "Population 1:". If no
                // header matches, IndexOf gives -1, the assignment throws and the catch leaves the
                // chart empty.
                txtTO_Det.SelectionStart = txtTO_Det.Text.IndexOf("Population " + (cboTO_DetPop.SelectedIndex + 1).ToString() + ":");
                txtTO_Det.ScrollToCaret();
                // lambda is searched from the population header onward, so the first match belongs
                // to this population. pos + 9 skips the 8-character label and one space, and
                // exactly six characters are read as the number.
                int pos = txtTO_Det.Text.IndexOf("lambda =", txtTO_Det.SelectionStart);
                double lambda = System.Convert.ToDouble(txtTO_Det.Text.Substring(pos + 9, 6));
                // N is read from after its label up to the next carriage return. Convert.ToInt32
                // throws on a non-integer value.
                pos = txtTO_Det.Text.IndexOf("N =", txtTO_Det.SelectionStart);
                double n = System.Convert.ToInt32(txtTO_Det.Text.Substring(pos + 4, txtTO_Det.Text.IndexOf("\r", pos + 4) - (pos + 4)));
                // K is searched from N's position, so it must come after N in the same block.
                pos = txtTO_Det.Text.IndexOf("K =", pos);
                double k = System.Convert.ToInt32(txtTO_Det.Text.Substring(pos + 4, txtTO_Det.Text.IndexOf("\r", pos + 4) - (pos + 4)));

                // Year 0 plots N as read, and each later year multiplies the uncapped n by lambda.
                // Only the plotted value is capped at K: with N = 50, lambda = 1.1 and K = 60,
                // years 1 to 3 give 55, 60.5 and 66.55, plotted as 55, 60 and 60.
                s.X.Add(0);
                s.Y.Add(n);
                for (int i = 1; i <= 100; i++)
                {
                    n *= lambda;
                    s.X.Add(i);
                    s.Y.Add(Math.Min(n, k));
                }
            }
            catch { }

        }
        /// <summary>
        /// Loads the .out text for the chosen scene and lists its populations as jump targets
        /// within that text.
        /// </summary>
        private void cboTO_OutScene_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            txtTO_Out.Clear();
            cboTO_OutPop.Items.Clear();
            try
            {
                JPUtils.ReadFileToTextBox(VPJ.outpath + "\\" + VPJ.name + "_" + cboTO_OutScene.SelectedItem.ToString() +
                    ".out", txtTO_Out);
                vortex10lib.Scenario s = VPJ.getScene(cboTO_OutScene.SelectedItem.ToString());
                if (s != null)
                {
                    for (int i = 0; i < s.pops.Count; i++)
                    {
                        cboTO_OutPop.Items.Add(s.pops[i].name);
                    }
                    // The two metapopulation entries go after every population name, so their
                    // indices never clash with the 1-based population numbering used by the jump
                    // handler.
                    if (s.nPops > 1)
                    {
                        cboTO_OutPop.Items.Add("Metapopulation Summary");
                        cboTO_OutPop.Items.Add("Metapopulation Structure");
                    }
                }
                // Raises cboTO_OutPop_SelectedIndexChanged, which scrolls the freshly loaded text
                // to the first entry.
                cboTO_OutPop.SelectedIndex = 0;
            }
            catch { }
        }
        /// <summary>
        /// Scrolls txtTO_Out to the section for the chosen entry. Metapopulation entries are
        /// matched by their text, and the rest by position.
        /// </summary>
        private void cboTO_OutPop_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int pos;
            if (cboTO_OutPop.Text == "Metapopulation Summary")
            {
                pos = txtTO_Out.Text.IndexOf("Metapopulation Summary");
            }
            else if (cboTO_OutPop.Text == "Metapopulation Structure")
            {
                // The structure entry falls back to the summary heading when the output has no
                // "Genetic Structure" section.
                pos = txtTO_Out.Text.IndexOf("Genetic Structure");
                if (pos < 0)
                {
                    pos = txtTO_Out.Text.IndexOf("Metapopulation Summary");
                }
            }
            else
            {
                pos = txtTO_Out.Text.IndexOf("Population " + (cboTO_OutPop.SelectedIndex + 1).ToString() + ":");
            }
            // A missing heading scrolls to the top, so SelectionStart never receives -1.
            if (pos < 0)
            {
                pos = 0;
            }
            txtTO_Out.SelectionStart = pos;
            txtTO_Out.ScrollToCaret();
        }

        /// <summary>
        /// Appends the whole .out text to rtfReport by way of the clipboard, replacing whatever the
        /// clipboard held before.
        /// </summary>
        private void btnTO_OutSendToReport_Click(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(txtTO_Out.Text))
            {
                return;
            }
            Clipboard.SetText(txtTO_Out.Text);
            // Moving the caret to the end makes Paste append the text instead of inserting it at
            // the user's caret.
            rtfReport.SelectionStart = rtfReport.TextLength;
            // The separator is added only when the report already has text, so an empty report
            // does not start with a blank line.
            if (rtfReport.TextLength > 0)
            {
                rtfReport.AppendText("\n\r");
            }
            rtfReport.Paste();

        }

        private void btnTO_OutSave_Click(object sender, System.EventArgs e)
        {
            JPUtils.SaveTextBoxToFile(txtTO_Out);
        }

        private void btnTO_OutPrint_Click(object sender, System.EventArgs e)
        {
            JPUtils.printTextBox(txtTO_Out);
        }

        // ******************
        private void btnTO_OtherSendToReport_Click(object sender, System.EventArgs e)
        {
            int a = tabTO_Other.SelectedIndex;
        }
        /// <summary>
        /// Tabs 0, 1 and 2 map to the scene, iteration and genetic-distance grids. Any other tab
        /// index exports nothing.
        /// </summary>
        private void btnTO_OtherSave_Click(object sender, System.EventArgs e)
        {
            if (tabTO_Other.SelectedIndex == 0)
            {
                JPUtils.ExportFlexGrid(fgTO_OtherScene);
            }
            else if (tabTO_Other.SelectedIndex == 1)
            {
                JPUtils.ExportFlexGrid(fgTO_OtherIter);
            }
            else if (tabTO_Other.SelectedIndex == 2)
            {
                JPUtils.ExportFlexGrid(fgTO_OtherGDist);
            }
        }

        /// <summary>
        /// Unlike Save, every tab other than 0 and 1 prints the genetic-distance grid.
        /// </summary>
        private void btnTO_OtherPrint_Click(object sender, System.EventArgs e)
        {
            if (tabTO_Other.SelectedIndex == 0)
            {
                JPUtils.PrintGrid(fgTO_OtherScene);
            }
            else if (tabTO_Other.SelectedIndex == 1)
            {
                JPUtils.PrintGrid(fgTO_OtherIter);
            }
            else
            {
                JPUtils.PrintGrid(fgTO_OtherGDist);
            }
        }

        private void cboTO_OtherScene_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            System.Collections.Generic.List<string> lines =
                JPUtils.ReadFileToList(VPJ.outpath + "\\" + VPJ.name + "_" + cboTO_OtherScene.SelectedItem.ToString() + ".run");
            // Without a header plus at least one other line, the grid shrinks to a single cell and
            // label30 is shown in its place.
            if (lines == null || lines.Count < 2)
            {
                fgTO_OtherIter.Rows.Count = 1;
                fgTO_OtherIter.Cols.Count = 1;
                label30.Visible = true;
            }
            else
            {
                label30.Visible = false;
                // The header's token count sets the column count, and its first token is never
                // written, so cell [0,0] stays empty.
                string[] tokens = lines[1].Split(';');
                fgTO_OtherIter.Rows.Count = lines.Count - 1;
                fgTO_OtherIter.Cols.Count = tokens.Length;
                for (int c = 1; c < tokens.Length; c++)
                {
                    fgTO_OtherIter[0, c] = tokens[c].Trim();
                }
                for (int r = 1; r < fgTO_OtherIter.Rows.Count; r++)
                {
                    tokens = lines[r + 1].Split(';');
                    // Tokens past the header's column count are dropped. Short lines leave their
                    // trailing cells holding whatever they held before.
                    for (int c = 0; c < fgTO_OtherIter.Cols.Count && c < tokens.Length; c++)
                    {
                        fgTO_OtherIter[r, c] = tokens[c].Trim();
                    }
                }
                fgTO_OtherIter.AutoSizeCols();
                // Merging is enabled on the first column and the header row, so identical
                // neighbouring labels display as one cell.
                fgTO_OtherIter.Cols[0].AllowMerging = true;
                fgTO_OtherIter.Rows[0].AllowMerging = true;
                fgTO_OtherIter.Cols[0].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                for (int c = 1; c < fgTO_OtherIter.Cols.Count; c++)
                {
                    fgTO_OtherIter.Cols[c].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                    fgTO_OtherIter.Cols[c].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                }
            }
        }
        /// <summary>
        /// Rebuilds the genetic-distance measure list for the chosen scene and tries to keep the
        /// measure that was selected before.
        /// </summary>
        private void cboTO_OtherScene2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cboTO_OtherGDist.Enabled = true;
            // The previous selection is read before Items.Clear, which resets SelectedIndex to -1.
            gdistIndex = cboTO_OtherGDist.SelectedIndex;
            cboTO_OtherGDist.Items.Clear();
            cboTO_OtherGDist.Items.Add("I");
            cboTO_OtherGDist.Items.Add("D");
            cboTO_OtherGDist.Items.Add("Jxy");
            cboTO_OtherGDist.Items.Add("Gst");
            cboTO_OtherGDist.Items.Add("Sample Sizes");
            // sc is the scene's position in VPJ.scenarioNames.
            // cboTO_OtherGDist_SelectedIndexChanged uses it to index VPJ.scenes for nPops.
            sc = VPJ.scenarioNames.IndexOf(cboTO_OtherScene2.SelectedItem.ToString());
            // The four kinship measures, at indices 5 to 8, exist only for scenes with mkdistflag
            // set.
            if (VPJ.scenes[sc].mkdistflag)
            {
                cboTO_OtherGDist.Items.Add("I-Kinships");
                cboTO_OtherGDist.Items.Add("D-Kinships");
                cboTO_OtherGDist.Items.Add("MKb");
                cboTO_OtherGDist.Items.Add("Gst-kinships");
            }
            else
            {
                // Without the kinship measures, a kinship choice maps to its plain counterpart:
                // I-Kinships (5) becomes I (0) and Gst-kinships (8) becomes Gst (3).
                if (gdistIndex > 4)
                {
                    gdistIndex -= 5;
                }
            }
            // A previous index of -1 means nothing was selected, so the first measure is chosen.
            // Either assignment raises the grid-loading handler.
            if (gdistIndex < 0)
            {
                cboTO_OtherGDist.SelectedIndex = 0;
            }
            else
            {
                cboTO_OtherGDist.SelectedIndex = gdistIndex;
            }
        }
        /// <summary>
        /// Shows one square matrix from the scene's .gdist file. The matrix is chosen by the
        /// measure index, which sets the line k where that matrix's header sits.
        /// </summary>
        private void cboTO_OtherGDist_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Stored so that cboTO_OtherScene2_SelectedIndexChanged can restore this measure
                // after a scene change.
                gdistIndex = cboTO_OtherGDist.SelectedIndex;
                System.Collections.Generic.List<string> lines =
                    JPUtils.ReadFileToList(VPJ.outpath + "\\" + VPJ.name + "_" + cboTO_OtherScene2.SelectedItem.ToString() + ".gdist");
                if (lines == null || lines.Count < 2)
                {
                    fgTO_OtherGDist.Rows.Count = 1;
                    fgTO_OtherGDist.Cols.Count = 1;
                    label25.Visible = true;
                }
                else
                {
                    label25.Visible = false;
                    int k = 3;

                    if (cboTO_OtherGDist.SelectedIndex == 0)
                    {
                        label37.Text = "I (Genetic Identity) below; SD above; Jx on diagonal";
                    }
                    else if (cboTO_OtherGDist.SelectedIndex == 1)
                    {
                        k = 3 + (3 + VPJ.scenes[sc].nPops);
                        label37.Text = "D (Standardized Genetic Distance) below; SD above; H on diagonal";
                    }
                    else if (cboTO_OtherGDist.SelectedIndex == 2)
                    {
                        k = 3 + 2 * (3 + VPJ.scenes[sc].nPops);
                        label37.Text = "Jxy (Gene Identity between x and y) below; SD above; Jx on diagonal";
                    }
                    else if (cboTO_OtherGDist.SelectedIndex == 3)
                    {
                        k = 3 + 3 * (3 + VPJ.scenes[sc].nPops);
                        label37.Text = "Gst below; SD above; H on diagonal";
                    }
                    else if (cboTO_OtherGDist.SelectedIndex == 4)
                    {
                        k = 3 + 4 * (3 + VPJ.scenes[sc].nPops);
                        label37.Text = "Sample Sizes (number of iterations): n(D) below; n(I) above; n(H) on diagonal";
                    }
                    else if (cboTO_OtherGDist.SelectedIndex == 5)
                    {
                        // Kinship blocks sit three lines further on than the plain pattern would
                        // give. With nPops = 4, I-kinships starts at 6 + 35 = 41, then D-kinships
                        // at 48, MKb at 55 and Gst-kinships at 62.
                        k = 6 + 5 * (3 + VPJ.scenes[sc].nPops);
                        label37.Text = "I-kinships below; SD above; Jx on diagonal";
                    }
                    else if (cboTO_OtherGDist.SelectedIndex == 6)
                    {
                        k = 6 + 6 * (3 + VPJ.scenes[sc].nPops);
                        label37.Text = "D-kinships below; SD above; H on diagonal";
                    }
                    else if (cboTO_OtherGDist.SelectedIndex == 7)
                    {
                        k = 6 + 7 * (3 + VPJ.scenes[sc].nPops);
                        label37.Text = "MK-between; SD above; MKw on diagonal";
                    }
                    else if (cboTO_OtherGDist.SelectedIndex == 8)
                    {
                        k = 6 + 8 * (3 + VPJ.scenes[sc].nPops);
                        label37.Text = "Gst-kinships below; SD above; H on diagonal";
                    }

                    // If k lies past the end of the file, this throws and the catch shows the
                    // empty grid.
                    string[] tokens = lines[k].Split(';');
                    // The grid is square, sized by the header's token count. A header of five
                    // tokens gives a 5 x 5 grid whose rows 1 to 4 come from lines k + 1 to k + 4.
                    fgTO_OtherGDist.Rows.Count = tokens.Length;
                    fgTO_OtherGDist.Cols.Count = tokens.Length;
                    for (int c = 1; c < tokens.Length; c++)
                    {
                        fgTO_OtherGDist[0, c] = tokens[c].Trim();
                    }
                    for (int r = 1; r < fgTO_OtherGDist.Rows.Count; r++)
                    {
                        tokens = lines[r + k].Split(';');
                        for (int c = 0; c < fgTO_OtherGDist.Cols.Count && c < tokens.Length; c++)
                        {
                            fgTO_OtherGDist[r, c] = tokens[c].Trim();
                        }
                    }
                    fgTO_OtherGDist.AutoSizeCols();
                    fgTO_OtherGDist.Cols[0].AllowMerging = true;
                    fgTO_OtherGDist.Rows[0].AllowMerging = true;
                    fgTO_OtherGDist.Cols[0].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                    for (int c = 1; c < fgTO_OtherGDist.Cols.Count; c++)
                    {
                        fgTO_OtherGDist.Cols[c].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                        fgTO_OtherGDist.Cols[c].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                    }
                }
            }
            catch
            {
                // Any parse or indexing failure clears the grid, shows label25 and resets the
                // remembered measure to the first one.
                fgTO_OtherGDist.Rows.Count = 1;
                fgTO_OtherGDist.Cols.Count = 1;
                label25.Visible = true;
                gdistIndex = 0;
            }
        }


        // ***
        void UpdateSpecialSettings()
        {
            // The stored flag is the inverse of the checkbox: checking it sets VPJ.rtGraphs to
            // false.
            VPJ.rtGraphs = !chkSettingsrtGraphs.Checked;
            VPJ.quietRuns = chkSettingsquietRuns.Checked;
            if (chkPriorityBreed.Checked)
            {
                // Each numeric option is read only when its checkbox is checked, and otherwise
                // becomes 0. The text must parse as an integer, because Convert.ToInt32 throws on
                // anything else.
                VPJ.breedPriority = System.Convert.ToInt32( txtPriorityBreed.Text);
            }
            else
            {
                VPJ.breedPriority = 0;
            }
            if (chkMKsubset.Checked)
            {
                VPJ.MKsubset = System.Convert.ToInt32(txtMKsubset.Text);
            }
            else
            {
                VPJ.MKsubset = 0;
            }
            if (chkHoldingPen.Checked)
            {
                VPJ.HoldingPen = System.Convert.ToInt32(txt_HoldingPen.Text);
            }
            else
            {
                VPJ.HoldingPen = 0;
            }
            VPJ.translocateRandomSequence= chk_TranslocateRandomSequence.Checked;
            VPJ.dynamicISupdate = chkDynamicISupdate.Checked;
            if (chkSettingsundocOptionsString.Checked)
            {
                VPJ.undocOptionsString = txtSettingsundocOptionsString.Text;
            }
            else
            {
                VPJ.undocOptionsString = "";
            }
            // check the scenarios - just in case they are altered after a run
            foreach (vortex10lib.Scenario s in VPJ.scenes)
            {
                // Every scenario first checks the undocumented options and then copies the new
                // special options into itself.
                s.checkUndocOptions();
                s.copyNewSpecialOptionsToScenario();
            }
            // A VPJ.v10Error other than "OK" is shown once and then reset to "OK", so a later call
            // does not repeat the message.
            if (VPJ.v10Error != "OK")
            {
                MessageBox.Show(VPJ.v10Error, "Error");
                VPJ.v10Error = "OK";
            }
        }


        // utility functions
        object GetPopDataPoint(int loadedSceneIndex, int dataRow, string varName, string stat, int year)
        {
            // vData[dataRow] is a [year, column] array of one population's summary. Past its last
            // year the result is null, not an index error.
            if (year >= vData[dataRow].GetLength(0))
                return null;        // maybe some populations completed iterations in shorter time than others

            // Column layout: 1–2 P[survive], 3–4 P[extinction], 5 det-r, 6–29 in triples, 30
            // medianTE, then GS triples, then PS triples. Stats starting with "Mean" take the
            // first column and "Standard Error" the second. Any other stat takes the last column
            // of the group.
            if (varName == "P[survive]")
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 1];

                return vData[dataRow][year, 2]; // upper 95% CL
            }
            else if (varName == "P[extinction]")
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 3];

                return vData[dataRow][year, 4]; // upper 95% CL
            }
            else if (varName == "det-r")
            {
                // det-r and medianTE keep only a mean, so every other stat returns null.
                return stat.StartsWith("Mean") ? (object)vData[dataRow][year, 5] : null;
            }
            else if (varName == "stoch-r")
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 6];
                else if (stat == "Standard Error")
                    return vData[dataRow][year, 7];

                return vData[dataRow][year, 8];
            }
            else if (varName == "N-extant")
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 9];
                else if (stat == "Standard Error")
                    return vData[dataRow][year, 10];

                return vData[dataRow][year, 11];
            }
            else if (varName == "N-all")
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 12];
                else if (stat == "Standard Error")
                    return vData[dataRow][year, 13];

                return vData[dataRow][year, 14];
            }
            else if (varName == "GeneDiv")
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 15];
                else if (stat == "Standard Error")
                    return vData[dataRow][year, 16];

                return vData[dataRow][year, 17];
            }
            else if (varName == "Inbreeding")
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 18];
                else if (stat == "Standard Error")
                    return vData[dataRow][year, 19];

                return vData[dataRow][year, 20];
            }
            else if (varName == "nAlleles")
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 21];
                else if (stat == "Standard Error")
                    return vData[dataRow][year, 22];

                return vData[dataRow][year, 23];
            }
            else if (varName == "nLethals")
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 24];
                else if (stat == "Standard Error")
                    return vData[dataRow][year, 25];

                return vData[dataRow][year, 26];
            }
            else if (varName == "TE")
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 27];
                else if (stat == "Standard Error")
                    return vData[dataRow][year, 28];

                return vData[dataRow][year, 29];
            }
            else if (varName == "medianTE")
            {
                return stat.StartsWith("Mean") ? (object)vData[dataRow][year, 30] : null;
            }
            else if (varName.StartsWith("GS"))
            {
                // number from col name
                int g = System.Convert.ToInt32(varName.Substring(2, varName.Length - 2)) - 1;
                // GS numbers are 1-based. "GS2" gives g = 1, which reads columns 34, 35 and 36.
                // Numbers past the scene's GS count return null.
                if (g < vDataGSVars[loadedSceneIndex])
                {
                    if (stat.StartsWith("Mean"))
                        return vData[dataRow][year, 30 + g * 3 + 1];
                    else if (stat == "Standard Error")
                        return vData[dataRow][year, 30 + g * 3 + 2];
                    else
                        return vData[dataRow][year, 30 + g * 3 + 3];
                }
                return null;
            }
            else if (varName.StartsWith("PS"))
            {
                // number from col name
                int g = System.Convert.ToInt32(varName.Substring(2, varName.Length - 2)) - 1;
                // PS triples follow all of the scene's GS triples. With 3 GS variables, "PS1"
                // reads columns 30 + 9 + 1 = 40, 41 and 42.
                if (g < vDataPSVars[loadedSceneIndex])
                {
                    if (stat.StartsWith("Mean"))
                        return vData[dataRow][year, 30 + vDataGSVars[loadedSceneIndex] * 3 + g * 3 + 1];
                    else if (stat == "Standard Error")
                        return vData[dataRow][year, 30 + vDataGSVars[loadedSceneIndex] * 3 + g * 3 + 2];
                    else
                        return vData[dataRow][year, 30 + vDataGSVars[loadedSceneIndex] * 3 + g * 3 + 3];
                }
                return null;
            }
            // something went wrong
            return null;
        }
        /// <summary>
        /// The label key is the scene name, a space and the population name, so scene "Base" and
        /// population "North" look up "Base North". With no match the result is -1, which callers
        /// must check before indexing vData.
        /// </summary>
        int GetDataRow(vortex10lib.Scenario scene, string popName)
        {
            // get the row number in the data summary that correspondes to popName in scene
            return vDataLabels.IndexOf(scene.name + " " + popName);
        }
        /// <summary>
        /// Same lookup as the string overload, keyed on pop.name.
        /// </summary>
        int GetDataRow(vortex10lib.Scenario scene, Population pop)
        {
            // get the row number in the data summary that correspondes to pop in scene
            return vDataLabels.IndexOf(scene.name + " " + pop.name);
        }
    }
}
