/*
 * Handles the simulation output views of the main form, the project settings panel and lookups
 * into the loaded result tables. Per-scenario .det, .out and .run files are read from VPJ.outpath
 * and named "<VPJ.name>_<scene>.<ext>". Picking a scenario fills a population combo, and setting
 * its SelectedIndex to 0 raises that combo's handler, which scrolls the text or redraws the chart.
 * Text and chart images reach rtfReport through the clipboard. UpdateSpecialSettings copies the
 * settings controls into VPJ, and GetPopDataPoint and GetDataRow read from vData, vDataLabels,
 * vDataGSVars and vDataPSVars, which are filled elsewhere.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.Collections.Generic;
using System.Drawing;
using vortex10lib;
using V10FunctionEditor;

namespace Vortex10
{
    public partial class frmMain
    {
        private void btnTO_Save_Click(object sender, EventArgs e)
        {
            NormeVia.SaveTextBoxToFile(txtTO_Inp);
        }

        private void btnTO_Print_Click(object sender, EventArgs e)
        {
            NormeVia.PrintTextBox(txtTO_Inp, printDialogMain);
        }

        private void btnTO_DetSendToReportTxt_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText throws on an empty string, so an empty text box leaves both the
            // report and the clipboard as they were.
            if (string.IsNullOrEmpty(txtTO_Det.Text))
            {
                return;
            }
            // The user's clipboard contents are replaced as a side effect, because Paste is the
            // only way the text gets into the rich text box here.
            System.Windows.Forms.Clipboard.SetText(txtTO_Det.Text);
            // Moving the caret to the end makes Paste append instead of replacing whatever happens
            // to be selected in the report.
            rtfReport.SelectionStart = rtfReport.TextLength;
            // A separator goes in only when the report already has content, so the first pasted
            // block starts at the top.
            if (rtfReport.TextLength > 0)
            {
                rtfReport.AppendText("\n\r");
            }
            rtfReport.Paste();
        }

        private void btnTO_DetSaveText_Click(object sender, EventArgs e)
        {
            NormeVia.SaveTextBoxToFile(txtTO_Det);
        }

        private void btnTO_DetPrintText_Click(object sender, EventArgs e)
        {
            NormeVia.PrintTextBox(txtTO_Det, printDialogMain);
        }

        private void btnTO_DetSendToReport_Click(object sender, EventArgs e)
        {
            // The Paste below inserts whatever is on the clipboard, so this call has to leave the
            // chart bitmap there for the report to receive an image.
            chartTO_Det.SaveImage(System.Drawing.Imaging.ImageFormat.Bmp);
            rtfReport.SelectionStart = rtfReport.TextLength;
            if (rtfReport.TextLength > 0)
            {
                rtfReport.AppendText("\n\r");
            }
            rtfReport.Paste();
        }

        private void btnTO_DetSaveChart_Click(object sender, EventArgs e)
        {
            NormeVia.SaveChartToImageFile(chartTO_Det);
        }

        private void btnTO_DetPrintChart_Click(object sender, EventArgs e)
        {
            NormeVia.PrintChart(chartTO_Det);
        }

        private void cboTO_DetScenes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both the text and the population list are cleared before loading, so a missing file
            // or failed read leaves them empty and does not keep the previous scenario's data.
            txtTO_Det.Clear();
            cboTO_DetPop.Items.Clear();
            try
            {
                // For a scenario "Base" in project "proj", this reads "<outpath>\proj_Base.det".
                NormeVia.ReadFileToTextBox(VPJ.outpath + "\\" + VPJ.name + "_" + cboTO_DetScene.SelectedItem.ToString() + ".det", txtTO_Det);
                vortex10lib.Scenario scene = VPJ.getScene(cboTO_DetScene.SelectedItem.ToString());
                if (scene != null)
                {
                    for (int i = 0; i < scene.pops.Count; i++)
                    {
                        cboTO_DetPop.Items.Add(scene.pops[i].name);
                    }
                }
                // This fires cboTO_DetPops_SelectedIndexChanged for the first population. With no
                // populations the assignment throws, and the empty catch below ends the handler
                // quietly.
                cboTO_DetPop.SelectedIndex = 0;
            }
            catch { }
        }

        private void cboTO_DetPops_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The series is cleared and re-added before any parsing, so if the text cannot be
                // parsed the chart is left with an empty or partial blue line and no error is
                // shown.
                chartTO_Det.ChartGroups.Group0.ChartData.SeriesList.Clear();
                chartTO_Det.ChartArea.AxisX.Max = 100;
                chartTO_Det.ChartArea.AxisY.Min = 0;
                C1.Win.C1Chart.ChartDataSeries ser = new C1.Win.C1Chart.ChartDataSeries();
                chartTO_Det.ChartGroups.Group0.ChartData.SeriesList.Add(ser);
                ser.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
                ser.LineStyle.Thickness = 2;
                ser.LineStyle.Color = System.Drawing.Color.Blue;

                // Populations are found by the 1-based heading "Population k:", so the order of
                // the combo items must match the order of the sections in the .det text.
                txtTO_Det.SelectionStart = txtTO_Det.Text.IndexOf("Population " + (cboTO_DetPop.SelectedIndex + 1).ToString() + ":");
                txtTO_Det.ScrollToCaret();

                // Each value is searched from the population heading onward, so the first "lambda
                // =" after it belongs to this population.
                int ii = txtTO_Det.Text.IndexOf("lambda =", txtTO_Det.SelectionStart);
                // The value starts 9 characters after the match ("lambda =" plus one space) and
                // exactly 6 characters are taken, so lambda must be printed in a 6-character
                // field.
                string str = txtTO_Det.Text.Substring(ii + 9, 6);
                double r = Convert.ToDouble(str);
                ii = txtTO_Det.Text.IndexOf("N =", txtTO_Det.SelectionStart);
                // N runs from just after "N = " to the next carriage return, so the line must end
                // in "\r" and hold an integer.
                str = txtTO_Det.Text.Substring(ii + 4, txtTO_Det.Text.IndexOf("\r", ii + 4) - (ii + 4));
                double y = Convert.ToInt32(str);
                // K is searched from N's position, which ties it to the same population block.
                ii = txtTO_Det.Text.IndexOf("K =", ii);
                str = txtTO_Det.Text.Substring(ii + 4, txtTO_Det.Text.IndexOf("\r", ii + 4) - (ii + 4));
                double k = Convert.ToInt32(str);
                ser.X.Add(0);
                ser.Y.Add(y);
                // Plots 100 years of geometric growth. The plotted value is capped at K, but y
                // itself keeps growing uncapped. Example: N=50, lambda=1.1, K=100 gives 55, 60.5,
                // and so on, and year 8 (about 107.2) is drawn as 100.
                for (int i = 1; i <= 100; i++)
                {
                    y = y * r;
                    ser.X.Add(i);
                    ser.Y.Add(Math.Min(y, k));
                }
            }
            catch { }
        }

        private void cboTO_OutScene_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtTO_Out.Clear();
            cboTO_OutPop.Items.Clear();
            try
            {
                // Same loading pattern as the .det view, using the scenario's .out file.
                NormeVia.ReadFileToTextBox(VPJ.outpath + "\\" + VPJ.name + "_" + cboTO_OutScene.SelectedItem.ToString() + ".out", txtTO_Out);
                vortex10lib.Scenario scene = VPJ.getScene(cboTO_OutScene.SelectedItem.ToString());
                if (scene != null)
                {
                    for (int i = 0; i < scene.pops.Count; i++)
                    {
                        cboTO_OutPop.Items.Add(scene.pops[i].name);
                    }
                    // A "Metapopulation" entry is added only when there are at least two
                    // populations. It is always last, after the numbered populations.
                    if (scene.nPops > 1)
                    {
                        cboTO_OutPop.Items.Add("Metapopulation");
                    }
                }
                cboTO_OutPop.SelectedIndex = 0;
            }
            catch { }
        }

        private void cboTO_OutPop_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The metapopulation entry is found by its label text, because its index is not a
            // population number. Every other entry maps index i to the heading "Population i+1:".
            if (cboTO_OutPop.Text == "Metapopulation")
            {
                txtTO_Out.SelectionStart = txtTO_Out.Text.IndexOf("Metapopulation");
            }
            else
            {
                txtTO_Out.SelectionStart = txtTO_Out.Text.IndexOf("Population " + (cboTO_OutPop.SelectedIndex + 1).ToString() + ":");
            }
            txtTO_Out.ScrollToCaret();
        }

        private void btnTO_OutSendToReport_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtTO_Out.Text))
            {
                return;
            }
            System.Windows.Forms.Clipboard.SetText(txtTO_Out.Text);
            rtfReport.SelectionStart = rtfReport.TextLength;
            if (rtfReport.TextLength > 0)
            {
                rtfReport.AppendText("\n\r");
            }
            rtfReport.Paste();
        }

        private void btnTO_OutSave_Click(object sender, EventArgs e)
        {
            NormeVia.SaveTextBoxToFile(txtTO_Out);
        }

        private void btnTO_OutPrint_Click(object sender, EventArgs e)
        {
            NormeVia.PrintTextBox(txtTO_Out, printDialogMain);
        }

        private void btnTO_OtherSendToReport_Click(object sender, EventArgs e)
        {
            int titleI = tabTO_Other.SelectedIndex;
        }

        private void btnTO_OtherSave_Click(object sender, EventArgs e)
        {
            // Tab 0 shows the scenario grid. Any other tab is treated as the per-iteration grid.
            if (tabTO_Other.SelectedIndex == 0)
            {
                NormeVia.ExportFlexGrid(fgTO_OtherScene);
            }
            else
            {
                NormeVia.ExportFlexGrid(fgTO_OtherIter);
            }
        }

        private void btnTO_OtherPrint_Click(object sender, EventArgs e)
        {
            if (tabTO_Other.SelectedIndex == 0)
            {
                NormeVia.PrintGrid(fgTO_OtherScene);
            }
            else
            {
                NormeVia.PrintGrid(fgTO_OtherIter);
            }
        }

        private void cboTO_OtherScene_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<string> L = NormeVia.ReadFileToList(VPJ.outpath + "\\" + VPJ.name + "_" + cboTO_OtherScene.SelectedItem.ToString() + ".run");
            // With no file or no header line, the grid shrinks to a single cell and label30 is
            // shown in place of the data.
            if (L == null || L.Count < 2)
            {
                fgTO_OtherIter.Rows.Count = 1;
                fgTO_OtherIter.Cols.Count = 1;
                this.label30.Visible = true;
                return;
            }
            this.label30.Visible = false;
            string[] sa = L[1].Split(';');
            fgTO_OtherIter.Rows.Count = L.Count - 1;
            fgTO_OtherIter.Cols.Count = sa.Length;
            // The header's first field is not copied, so cell (0,0) keeps whatever it held.
            for (int i = 1; i < sa.Length; i++)
            {
                fgTO_OtherIter[0, i] = sa[i].Trim();
            }
            for (int ii = 1; ii < fgTO_OtherIter.Rows.Count; ii++)
            {
                sa = L[ii + 1].Split(';');
                // Rows with fewer fields than the header leave trailing cells as they were. Fields
                // beyond the header's count are dropped.
                for (int i = 0; i < fgTO_OtherIter.Cols.Count && i < sa.Length; i++)
                {
                    fgTO_OtherIter[ii, i] = sa[i].Trim();
                }
            }
            fgTO_OtherIter.AutoSizeCols();
            // The first column and the header row are marked as mergeable, and all data columns
            // are centred while the first column stays left-aligned.
            fgTO_OtherIter.Cols[0].AllowMerging = true;
            fgTO_OtherIter.Rows[0].AllowMerging = true;
            fgTO_OtherIter.Cols[0].TextAlignFixed = TextAlignEnum.LeftCenter;
            for (int i = 1; i < fgTO_OtherIter.Cols.Count; i++)
            {
                fgTO_OtherIter.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
                fgTO_OtherIter.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            }
        }

        private void UpdateSpecialSettings()
        {
            // rtGraphs is set to the inverse of its checkbox.
            VPJ.rtGraphs = !chkSettingsrtGraphs.Checked;
            VPJ.quietRuns = chkSettingsquietRuns.Checked;
            VPJ.excludeLastPop = chkSettingsexcludeLast.Checked;
            VPJ.censusFlag = chkSettingscensusFlag.Checked;
            // Convert.ToInt32 throws FormatException on non-numeric text, and nothing here catches
            // it. This conversion runs even when the census box is unchecked, although censusRuns
            // is overwritten again further down.
            VPJ.censusRuns = Convert.ToInt32(txtSettingscensusRuns.Text);
            // Each optional numeric setting follows the same rule: its text box value when the
            // checkbox is ticked, otherwise 0.
            if (chkSettingsanimalListFlag.Checked)
            {
                VPJ.animListFlag = Convert.ToInt32(txtSettingsAnimalListN.Text);
            }
            else
            {
                VPJ.animListFlag = 0;
            }
            if (chkSettingsfullAnimList.Checked)
            {
                VPJ.fullAnimList = Convert.ToInt32(txtSettingsFullAnimalListN.Text);
            }
            else
            {
                VPJ.fullAnimList = 0;
            }
            VPJ.outHFlag = chkSettingsoutHFlag.Checked;
            VPJ.delayMort0 = chkDelayMort0.Checked;
            if (chkSettingsGSVars.Checked)
            {
                VPJ.outGSvars = Convert.ToInt32(txtSettingsGSVars.Text);
            }
            else
            {
                VPJ.outGSvars = 0;
            }
            if (chkSettingsPSVars.Checked)
            {
                VPJ.outPSvars = Convert.ToInt32(txtSettingsPSVars.Text);
            }
            else
            {
                VPJ.outPSvars = 0;
            }
            if (chkSettingscensusFlag.Checked)
            {
                VPJ.censusRuns = Convert.ToInt32(txtSettingscensusRuns.Text);
            }
            else
            {
                VPJ.censusRuns = 0;
            }
            if (chkISHarvest.Checked)
            {
                VPJ.ISHarvest = Convert.ToInt32(txtISHarvest.Text);
            }
            else
            {
                VPJ.ISHarvest = 0;
            }
            if (chkPriorityBreed.Checked)
            {
                VPJ.breedPriority = Convert.ToInt32(txtPriorityBreed.Text);
            }
            else
            {
                VPJ.breedPriority = 0;
            }
            VPJ.includeExtinctGDTallies = chkGDinclude.Checked;
            VPJ.includeExtinctPSTallies = chkPSinclude.Checked;
            // The free-form options string is passed through unparsed, and cleared to "" when its
            // checkbox is off.
            if (chkSettingsundocOptionsString.Checked)
            {
                VPJ.undocOptionsString = txtSettingsundocOptionsString.Text;
            }
            else
            {
                VPJ.undocOptionsString = "";
            }
            // All assignments must come before this call. The result is read back through
            // v10Error.
            VPJ.updateOptions();

            if (VPJ.v10Error != "OK")
            {
                MessageBox.Show(VPJ.v10Error, "Error");
                // Resetting to "OK" keeps the same message from being shown again on the next
                // call.
                VPJ.v10Error = "OK";
            }
        }

        // If year >= data rows in data matrix, return null
        private object GetPopDataPoint(int loadedSceneIndex, int dataRow, string varName, string stat, int year)
        {
            // vData[dataRow] is a [year, column] table. Column 1 is the first one used here, and
            // each variable owns one column, two columns (Mean and another statistic) or three
            // columns (Mean, Standard Error, and another statistic). Fixed columns end at 30
            // (MedianTE), and the GS and PS blocks follow.
            if (year >= vData[dataRow].GetLength(0))
            {
                return null;
            }
            else if (varName == "P[survive]")
            {
                // Any stat beginning with "Mean" picks the first column. For the two-column
                // variables every other stat picks the second.
                if (stat.StartsWith("Mean"))
                {
                    return vData[dataRow][year, 1];
                }
                else
                {
                    return vData[dataRow][year, 2];
                }
            }
            else if (varName == "P[extinction]")
            {
                if (stat.StartsWith("Mean"))
                {
                    return vData[dataRow][year, 3];
                }
                else
                {
                    return vData[dataRow][year, 4];
                }
            }
            else if (varName == "Det.r")
            {
                // Det.r has a single column, so stat is ignored.
                return vData[dataRow][year, 5];
            }
            else if (varName == "Stoch.r")
            {
                if (stat.StartsWith("Mean"))
                {
                    return vData[dataRow][year, 6];
                }
                else if (stat == "Standard Error")
                {
                    return vData[dataRow][year, 7];
                }
                else
                {
                    return vData[dataRow][year, 8];
                }
            }
            else if (varName == "N[extant]")
            {
                if (stat.StartsWith("Mean"))
                {
                    return vData[dataRow][year, 9];
                }
                else if (stat == "Standard Error")
                {
                    return vData[dataRow][year, 10];
                }
                else
                {
                    return vData[dataRow][year, 11];
                }
            }
            else if (varName == "N[all]")
            {
                if (stat.StartsWith("Mean"))
                {
                    return vData[dataRow][year, 12];
                }
                else if (stat == "Standard Error")
                {
                    return vData[dataRow][year, 13];
                }
                else
                {
                    return vData[dataRow][year, 14];
                }
            }
            else if (varName == "GeneDiv")
            {
                if (stat.StartsWith("Mean"))
                {
                    return vData[dataRow][year, 15];
                }
                else if (stat == "Standard Error")
                {
                    return vData[dataRow][year, 16];
                }
                else
                {
                    return vData[dataRow][year, 17];
                }
            }
            else if (varName == "Inbreeding")
            {
                if (stat.StartsWith("Mean"))
                {
                    return vData[dataRow][year, 18];
                }
                else if (stat == "Standard Error")
                {
                    return vData[dataRow][year, 19];
                }
                else
                {
                    return vData[dataRow][year, 20];
                }
            }
            else if (varName == "#Alleles")
            {
                if (stat.StartsWith("Mean"))
                {
                    return vData[dataRow][year, 21];
                }
                else if (stat == "Standard Error")
                {
                    return vData[dataRow][year, 22];
                }
                else
                {
                    return vData[dataRow][year, 23];
                }
            }
            else if (varName == "#Lethals")
            {
                if (stat.StartsWith("Mean"))
                {
                    return vData[dataRow][year, 24];
                }
                else if (stat == "Standard Error")
                {
                    return vData[dataRow][year, 25];
                }
                else
                {
                    return vData[dataRow][year, 26];
                }
            }
            else if (varName == "TE")
            {
                if (stat.StartsWith("Mean"))
                {
                    return vData[dataRow][year, 27];
                }
                else if (stat == "Standard Error")
                {
                    return vData[dataRow][year, 28];
                }
                else
                {
                    return vData[dataRow][year, 29];
                }
            }
            else if (varName == "MedianTE")
            {
                return vData[dataRow][year, 30];
            }
            else if (varName.StartsWith("GS"))
            {
                // The number after "GS" is 1-based. For "GS3", gi is 2, giving columns 3+6+1+27 =
                // 37, 38 and 39, so "GS1" starts at column 31, right after MedianTE. A non-numeric
                // suffix throws FormatException.
                int gi = -1 + Convert.ToInt32(varName.Substring(2, varName.Length - 2));
                // Indexes at or beyond the scene's GS count fall through to the final null.
                if (gi < vDataGSVars[loadedSceneIndex])
                {
                    if (stat.StartsWith("Mean"))
                    {
                        return vData[dataRow][year, 3 + 3 * gi + 1 + 27];
                    }
                    else if (stat == "Standard Error")
                    {
                        return vData[dataRow][year, 3 + 3 * gi + 2 + 27];
                    }
                    else
                    {
                        return vData[dataRow][year, 3 + 3 * gi + 3 + 27];
                    }
                }
            }
            else if (varName.StartsWith("PS"))
            {
                // PS columns come after the whole GS block of the loaded scene. With 2 GS
                // variables, "PS1" starts at 3+6+0+1+27 = 37.
                int pi = -1 + Convert.ToInt32(varName.Substring(2, varName.Length - 2));
                if (pi < vDataPSVars[loadedSceneIndex])
                {
                    if (stat.StartsWith("Mean"))
                    {
                        return vData[dataRow][year, 3 + 3 * vDataGSVars[loadedSceneIndex] + 3 * pi + 1 + 27];
                    }
                    else if (stat == "Standard Error")
                    {
                        return vData[dataRow][year, 3 + 3 * vDataGSVars[loadedSceneIndex] + 3 * pi + 2 + 27];
                    }
                    else
                    {
                        return vData[dataRow][year, 3 + 3 * vDataGSVars[loadedSceneIndex] + 3 * pi + 3 + 27];
                    }
                }
            }
            // Unknown variable names and out-of-range GS or PS indexes end up here.
            return null;
        }

        private int GetDataRow(Scenario scene, string popName)
        {
            // Labels have the form "<scene name> <population name>". IndexOf returns -1 when there
            // is no match, and that must be checked before the result is used to index vData.
            return vDataLabels.IndexOf(scene.name + " " + popName);
        }

        private int GetDataRow(Scenario scene, Population pop)
        {
            // Same lookup as the string overload, using the population's name.
            return vDataLabels.IndexOf(scene.name + " " + pop.name);
        }
    }
}
