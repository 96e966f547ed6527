/*
 * Binds the controls on a user control to the public fields of a Scenario and its populations by
 * reflection, with each control's name prefix (txt_, chk_, radio_, fg_) choosing how it binds and
 * the text after its first underscore naming the field. GetVals and GetValsPop copy model values
 * into the controls, and SetVals and SetValsPop copy them back, returning true when any field
 * changed. The walks recurse through child controls, skipping names that start with label or btn,
 * and recurse into but never bind names that start with Group. FlexGrid rows are driven by a
 * metadata string in the grid's last column of the form "path|type,...", and column Pc+1 holds
 * population Pc. The static validators check text against "type,min,max" specs and show a message
 * box when a check fails.
 */
using System;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;
using C1.Win.C1Chart;
using System.Reflection;
using System.Data;
using vortex10lib;
using System.Resources;

namespace Vortex10
{
    /// <summary>
    /// Pairs one user control with the Scenario it edits, so the instance methods can move values
    /// between the two in either direction.
    /// </summary>
    public class InputPage
    {
        /// <summary>
        /// Root control whose descendants are walked by the get and set helpers.
        /// </summary>
        public UserControl Ctrl;
        /// <summary>
        /// Model object whose public fields, and whose pops entries, are read and written by field
        /// name.
        /// </summary>
        public Scenario Scene;
        public InputPage(UserControl ctrl, Scenario scene)
        {
            Ctrl = ctrl;
            Scene = scene;
        }

        /// <summary>
        /// Copies the column of population popIndex into every visible population column at and to
        /// the right of it, for each non-fixed row of each grid. Only direct children whose type is
        /// exactly C1FlexGrid are touched, so grids nested in containers or derived grid types are
        /// not reached. Example: with one fixed column and popIndex 1, column 2 is the source, and
        /// columns 2, 3 and onward receive its values.
        /// </summary>
        public static void CopyPopToSubsequent(UserControl ctrl, int popIndex)
        {
            for (int i = 0; i < ctrl.Controls.Count; i++)
            {
                if (ctrl.Controls[i].GetType() == typeof(C1FlexGrid))
                {
                    C1FlexGrid fg = (C1FlexGrid)ctrl.Controls[i];
                    for (int r = fg.Rows.Fixed; r < fg.Rows.Count; r++)
                    {
                        // The loop starts at the source column itself, so the source cell is
                        // written back onto itself before the columns to its right are filled.
                        for (int c = popIndex + fg.Cols.Fixed; c < fg.Cols.Count; c++)
                        {
                            // Hidden columns keep their own values.
                            if (fg.Cols[c].Visible)
                            {
                                fg[r, c] = fg[r, popIndex + fg.Cols.Fixed];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The TextBox's Tag carries the validation spec. A null Tag means the box has no rule, and
        /// both the text and the spec are trimmed before checking.
        /// </summary>
        public static bool ValidateTextBox(TextBox txt)
        {
            if (txt.Tag == null)
            {
                return true;
            }
            return ValidateValueString(txt.Text.Trim(), txt.Tag.ToString().Trim());
        }
        /// <summary>
        /// Reads the row's spec from the text after the first '|' in the last column. It checks
        /// fg.Editor.Text, the text being typed in the cell editor, rather than the stored cell, so
        /// it belongs in an edit-time handler. An empty metadata cell, one without a pipe, and a
        /// spec of exactly "bool" all pass.
        /// </summary>
        public static bool ValidateFlexGrid(C1FlexGrid fg, int row)
        {
            if (fg[row, fg.Cols.Count-1]==null || fg[row, fg.Cols.Count - 1].ToString() == "")
            {
                return true;
            }

            // Example: "Name|int,0,100" gives sa[0] = "Name" and sa[1] = "int,0,100", which is
            // passed on as the spec.
            string[] sa = fg[row, fg.Cols.Count - 1].ToString().Split('|');
            if (sa.Length == 1)
                return true;
            if (sa[1] == "bool")
                return true;
            
            return ValidateValueString(fg.Editor.Text.Trim(), sa[1]);
        }

        /// <summary>
        /// vString is "type,min,max" with min and max optional,
        /// e.g. "int,0,100" accepts 0 to 100 and "double,0" accepts any value of 0 or more. An
        /// empty spec accepts anything.
        /// </summary>
        public static bool ValidateValueString(string val, string vString)
        {
            // An empty spec carries no rule, so it passes.
            if (vString == "")
                return true;

            string[] sa = vString.Split(',');
            // For strings the only rule is a second part of "empty", which rejects blank text. Any
            // other second part is ignored.
            if (sa[0] == "string")
            {
                if ((sa.Length > 1) && (sa[1] == "empty") && (val.Trim()==""))
                {
                    MessageBox.Show("Field cannot be empty!", "Error!");
                    return false;
                }
                return true;
            }
            // IsInt is tested first, so the short-circuit `||` runs Convert.ToInt32 only on text
            // that parses. Example: spec "int,0,100" with "150" passes IsInt and the lower bound,
            // fails 150 > 100, shows "between 0 and 100" and returns false.
            if (sa[0] == "int" || sa[0]=="Int")
            {
                // "int" alone accepts any integer. The bounds are inclusive.
                if (!JPUtils.IsInt(val) || ((sa.Length > 1) && (Convert.ToInt32(val) < Convert.ToInt32(sa[1]))) || ((sa.Length > 2) && (Convert.ToInt32(val) > Convert.ToInt32(sa[2]))))
                {
                    // The message depends on how many bounds the spec gave: two bounds give a
                    // range, one bound gives a minimum, and none asks only for an integer.
                    if (sa.Length>2)
                    MessageBox.Show("Please enter an Integer between " + sa[1] + " and " + sa[2] + ".", "Error!");
                    else MessageBox.Show("Please enter an Integer" + (sa.Length > 1 ? " greater than or equal to " + sa[1] : "") + ".", "Error!");
                    return false;
                }
                return true;
            }
            // Works the same way as the int case but with doubles. Example: spec "double,0" with
            // "-0.5" fails -0.5 < 0 and shows "greater than or equal to 0".
            if (sa[0] == "double" || sa[0] == "Double")
            {
                if (!JPUtils.IsDouble(val) || ((sa.Length > 1) && (Convert.ToDouble(val) < Convert.ToDouble(sa[1]))) ||
                    ((sa.Length > 2) && (Convert.ToDouble(val) > Convert.ToDouble(sa[2]))))
                {
                    if (sa.Length > 2)
                        MessageBox.Show("Please enter an decimal value between " + sa[1] + " and " + sa[2] + ".", "Error!");
                    else MessageBox.Show("Please enter an decimal value" + ((sa.Length > 1) ? " greater than or equal to " + sa[1] : "") + ".", "Error!");
                    return false;
                }
                return true;
            }
            // Values of the "fun" kind are accepted without any check.
            if (sa[0] == "fun" || sa[0] == "Fun")
            {
                return true;
            }
            // Any other type word shows a message box but still returns true, so the value is
            // accepted.
            MessageBox.Show("An item is trying to be validated and an error has occured. Talk to Sam.");
            return true;
        }

        /// <summary>
        /// Copies model values into controls, recursing into each child's children before handling
        /// the child itself. The field name is everything after the first underscore, so
        /// "txt_K_max" binds to a field named "K_max". Controls whose field is not found are left
        /// as they are.
        /// </summary>
        private void GetValsHelper(Control ctrl)
        {

            for (int i = 0; i < ctrl.Controls.Count; i++)
            {
                // Controls whose name starts with label or btn are skipped together with all of
                // their children.
                if (!ctrl.Controls[i].Name.StartsWith("label") && !ctrl.Controls[i].Name.StartsWith("btn"))
                {
                    if (ctrl.Controls[i].Controls.Count > 0)
                        GetValsHelper(ctrl.Controls[i]);
                    // A container named Group... has already been recursed into above, so only its
                    // own binding is skipped here.
                    if (!ctrl.Controls[i].Name.StartsWith("Group"))
                    {
                        if (ctrl.Controls[i].Name.StartsWith("txt_"))
                        {
                            string f = ctrl.Controls[i].Name.Substring(ctrl.Controls[i].Name.IndexOf("_") + 1);
                            FieldInfo fi = Scene.GetType().GetField(f);
                            if (fi != null)
                            {
                                object tmp = fi.GetValue(Scene);
                                string val = "";
                                // A null value, or one whose ToString gives "Empty", is shown as
                                // blank text.
                                if (tmp != null && tmp.ToString() != "Empty")
                                {
                                    val = tmp.ToString();
                                }
                                ((TextBox)ctrl.Controls[i]).Text = val;
                            }
                        }
                        else if (ctrl.Controls[i].Name.StartsWith("chk_"))
                        {
                            string f = ctrl.Controls[i].Name.Substring(ctrl.Controls[i].Name.IndexOf("_") + 1);
                            FieldInfo fi = Scene.GetType().GetField(f);
                            // The cast requires the field to be a bool. Any other field type
                            // throws here.
                            if (fi != null)
                                ((CheckBox)ctrl.Controls[i]).Checked = (bool)fi.GetValue(Scene);
                        }
                        else if (ctrl.Controls[i].Name.StartsWith("radio_"))
                        {
                            string f = ctrl.Controls[i].Name.Substring(ctrl.Controls[i].Name.IndexOf("_") + 1);
                            FieldInfo fi = Scene.GetType().GetField(f);
                            if (fi != null)
                                ((RadioButton)ctrl.Controls[i]).Checked = ((bool)fi.GetValue(Scene));
                        }
                        else if (ctrl.Controls[i].Name.StartsWith("fg_"))
                        {
                            // Each row with metadata in the last column maps one model field to a
                            // row of cells, with column Pc+1 holding population Pc. Row 0 is
                            // passed over as the header.
                            C1FlexGrid fg = (C1FlexGrid)ctrl.Controls[i];

                            for (int r = 1; r < fg.Rows.Count; r++)
                            {
                                if(fg[r, fg.Cols.Count - 1] != null && fg[r, fg.Cols.Count - 1].ToString().Trim() != "")
                                {
                                    // s is the path before the pipe, and snew is the type word
                                    // before the first comma of the spec. Example:
                                    // "Name[2].Sub|fun,0" gives s = "Name[2].Sub" and snew =
                                    // "fun". A non-empty metadata cell must contain a pipe, or the
                                    // [1] index throws.
                                    string s = fg[r, fg.Cols.Count - 1].ToString().Trim().Split('|')[0];
                                    string snew = fg[r, fg.Cols.Count - 1].ToString().Trim().Split('|')[1].Split(',')[0];
                                    string s2 = "";
                                    // A dot splits off a subfield. Continuing the example, s2
                                    // becomes "Sub" and s becomes "Name[2]".
                                    if (s.IndexOf('.')>=0)
                                    {
                                        s2 = s.Split('.')[1];
                                        s = s.Split('.')[0];
                                    }
                                    int br = s.IndexOf("[");
                                    if (br >= 0) // Variable or Field is Array
                                    {
                                        // This takes the text between the brackets and assumes s
                                        // ends in "]". "Name[2]" gives si = "2", and "Name[,]"
                                        // gives si = ",".
                                        string si = s.Substring(br + 1, s.Length - br - 2);
                                        s = s.Substring(0, br);
                                        if (si == ",") // Array over population
                                        {
                                            // A Scene-level object[,] field is indexed [row-1,
                                            // column-1], so grid cell (1,1) maps to [0,0]. The
                                            // loop stops before the last column, which holds the
                                            // metadata.
                                            for (int Pc = 1; Pc < fg.Cols.Count-1; Pc++)
                                            {
                                                object t = ((object[,])Scene.GetType().GetField(s).GetValue(Scene))[r - 1, Pc - 1];
                                                if (t != null && t.ToString() != "Empty")
                                                {
                                                    fg[r, Pc] = t;
                                                }
                                                else fg[r, Pc] = "";
                                            }
                                        }
                                        else
                                        {
                                            // A numeric index selects the same element of a
                                            // per-population field in each population.
                                            int si2 = Convert.ToInt32(si);
                                            for (int Pc = 0; Pc < Scene.nPops; Pc++)
                                            {
                                                if (s2 == "")
                                                {
                                                    FieldInfo fiii = Scene.pops[Pc].GetType().GetField(s);
                                                    // The type word decides the list's element type:
                                                    // "fun" means List<object>, "double" means
                                                    // List<double> and "int" means List<int>. Any other
                                                    // word leaves the cells unchanged.
                                                    if (snew == "fun")
                                                    {
                                                        List<object> t = (List<object>)fiii.GetValue(Scene.pops[Pc]);
                                                        // Only the "fun" case allows for a null or too-short
                                                        // list, in which case it blanks the cell. The double
                                                        // and int cases index the list directly.
                                                        if (t != null && t.Count > si2 && t[si2].ToString() != "Empty")
                                                        {
                                                            fg[r, Pc + 1] = t[si2];
                                                        }
                                                        else fg[r, Pc + 1] = "";
                                                    }
                                                    else if (snew == "double")
                                                    {
                                                        double t = ((List<double>)fiii.GetValue(Scene.pops[Pc]))[si2];
                                                        fg[r, Pc + 1] = t;
                                                    }
                                                    else if (snew == "int")
                                                    {
                                                        int t = ((List<int>)fiii.GetValue(Scene.pops[Pc]))[si2];
                                                        fg[r, Pc + 1] = t;
                                                    }
                                                }
                                                else
                                                {
                                                    FieldInfo fiii = Scene.pops[Pc].GetType().GetField(s);
                                                    // A subfield is read only when the list holds
                                                    // catastrophe items. The element at si2 is taken,
                                                    // and its field named s2 fills the cell, either as a
                                                    // value or as a checkbox.
                                                    if (fiii.FieldType == typeof(List<catastrophe>))
                                                    {
                                                        catastrophe ct = ((List<catastrophe>)fiii.GetValue(Scene.pops[Pc]))[si2];
                                                        FieldInfo fiii2 = ct.GetType().GetField(s2);
                                                        if (snew == "fun")
                                                        {
                                                            object t = fiii2.GetValue(ct);
                                                            if (t != null && t.ToString() != "Empty")
                                                            {
                                                                fg[r, Pc + 1] = t;
                                                            }
                                                            else fg[r, Pc + 1] = "";
                                                        }
                                                        else if (snew == "bool")
                                                        {
                                                            if ((bool)fiii2.GetValue(ct))
                                                            {
                                                                fg.SetCellCheck(r, Pc + 1, CheckEnum.Checked);
                                                            }
                                                            else fg.SetCellCheck(r, Pc + 1, CheckEnum.Unchecked);
                                                        }

                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else  // Regular Variable or Field is not an Array
                                    {
                                        // A path without brackets names a scalar field on each
                                        // population. Bool fields become cell checkboxes, and
                                        // other values are copied as-is, with null and "Empty"
                                        // shown blank.
                                        for (int Pc = 0; Pc < Scene.nPops; Pc++)
                                        {
                                            FieldInfo fiii = Scene.pops[Pc].GetType().GetField(s);
                                            if (fiii.FieldType == typeof(bool))
                                            {
                                                if (Convert.ToBoolean(fiii.GetValue(Scene.pops[Pc])))
                                                {
                                                    fg.SetCellCheck(r, Pc + 1, CheckEnum.Checked);
                                                }
                                                else fg.SetCellCheck(r, Pc + 1, CheckEnum.Unchecked);

                                            }
                                            else
                                            {
                                                object t = fiii.GetValue(Scene.pops[Pc]);
                                                if (t != null && t.ToString() != "Empty")
                                                {
                                                    fg[r, Pc + 1] = t;
                                                }
                                                else fg[r, Pc + 1] = "";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fills every bound control under Ctrl from Scene and its populations.
        /// </summary>
        public void GetVals()
        {
            GetValsHelper(Ctrl);
        }

        /// <summary>
        /// Works like GetValsHelper but binds to the fields of the single population pops[popIndex]
        /// instead of Scene. Grid binding is not supported in this walk.
        /// </summary>
        private void GetValsHelperPop(Control ctrl, int popIndex)
        {
            for (int i = 0; i < ctrl.Controls.Count; i++)
            {
                if (!ctrl.Controls[i].Name.StartsWith("label") && !ctrl.Controls[i].Name.StartsWith("btn"))
                {
                    if (ctrl.Controls[i].Controls.Count > 0)
                        GetValsHelperPop(ctrl.Controls[i], popIndex);
                    if (!ctrl.Controls[i].Name.StartsWith("Group"))
                    {
                        // This is the same population for every control in the walk, so popIndex
                        // must be a valid index into pops.
                        vortex10lib.Population p = Scene.pops[popIndex];
                        if (ctrl.Controls[i].Name.StartsWith("txt_"))
                        {
                            string f = ctrl.Controls[i].Name.Substring(ctrl.Controls[i].Name.IndexOf("_") + 1);
                            FieldInfo fi = p.GetType().GetField(f);
                            if (fi != null)
                            {
                                object tmp = fi.GetValue(p);
                                string val = "";
                                if (tmp != null && tmp.ToString() != "Empty")
                                {
                                    val = tmp.ToString();
                                }
                                ((TextBox)ctrl.Controls[i]).Text = val;
                            }
                        }
                        else if (ctrl.Controls[i].Name.StartsWith("chk_"))
                        {
                            string f = ctrl.Controls[i].Name.Substring(ctrl.Controls[i].Name.IndexOf("_") + 1);
                            FieldInfo fi = p.GetType().GetField(f);
                            if (fi != null)
                                ((CheckBox)ctrl.Controls[i]).Checked = (bool)fi.GetValue(p);
                        }
                        else if (ctrl.Controls[i].Name.StartsWith("radio_"))
                        {
                            string f = ctrl.Controls[i].Name.Substring(ctrl.Controls[i].Name.IndexOf("_") + 1);
                            FieldInfo fi = p.GetType().GetField(f);
                            if (fi != null)
                                ((RadioButton)ctrl.Controls[i]).Checked = ((bool)fi.GetValue(p));
                        }
                        else if (ctrl.Controls[i].Name.StartsWith("fg_"))
                        {
                            // A grid found in this walk only produces a message box, and its cells
                            // are left unchanged.
                            MessageBox.Show("Please tell Sam that there is a problem in GetValsHelperPop");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fills the controls under Ctrl from population popIndex.
        /// </summary>
        public void GetValsPop(int popIndex)
        {
            GetValsHelperPop(Ctrl, popIndex);
        }
        /// <summary>
        /// Converts the text according to the declared type of the Scene field and writes it only
        /// when it differs. int and double fields go through Convert, which throws on text that
        /// does not parse, so the text should be validated first. An object field stores a double
        /// when the text parses and the raw string otherwise.
        /// </summary>
        private bool SetValFromString(string valString, string varName)
        {
            FieldInfo fi = Scene.GetType().GetField(varName);
            object x = fi.GetValue(Scene);
            object o = null;
            if (fi.FieldType == typeof(int))
            {
                o = Convert.ToInt32(valString);
            }
            else if (fi.FieldType == typeof(double))
            {
                o = Convert.ToDouble(valString);
            }
            else if (fi.FieldType == typeof(string))
            {
                o = valString;
            }else if (fi.FieldType == typeof(object))
            {
                try
                {
                    o = Convert.ToDouble(valString);
                }
                catch
                {
                    o = valString;
                }
            }
            // Values are compared by their ToString forms. Example: a double field holding 5.0
            // with text "5" gives o = 5.0, both sides print "5", nothing is written and the method
            // returns false.
            if ((o == null && x != null) || (o != null && x==null) ||
                (o!=null && x!=null && o.ToString()!=x.ToString()))
            {
                fi.SetValue(Scene, o);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Works like the Scene overload but targets a population. Object fields also turn blank
        /// text into null, and text beginning with "=" is kept as a string instead of being tried
        /// as a number.
        /// </summary>
        private bool SetValFromString(string valString, string varName, vortex10lib.Population pop)
        {
            FieldInfo fi = pop.GetType().GetField(varName);
            object x = fi.GetValue(pop);
            object o = null;
            if (fi.FieldType == typeof(int))
            {
                o = Convert.ToInt32(valString);
            }
            else if (fi.FieldType == typeof(double))
            {
                o = Convert.ToDouble(valString);
            }
            else if (fi.FieldType == typeof(string))
            {
                o = valString;
            }
            else if (fi.FieldType == typeof(object))
            {
                // Blank text clears an object field to null, which counts as a change when the
                // field held a value.
                if (valString.Trim() == "")
                {
                    o = null;
                }
                else if (valString.Trim().StartsWith("="))
                {
                    o = valString;
                }
                else
                { 
                    try
                    {
                        o = Convert.ToDouble(valString);
                    }
                    catch
                    {
                        o = valString;
                    }
                }
            }
            if ((o == null && x != null) || (o != null && x == null) ||
                (o != null && x != null && o.ToString() != x.ToString()))
            {
                fi.SetValue(pop, o);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Replaces element index of a Scene list field when the converted text differs from it.
        /// The list must be non-null and long enough, because the index is used directly without a
        /// check.
        /// </summary>
        private bool SetValFromString_List(string valString, string varName, int index)
        {
            FieldInfo fi = Scene.GetType().GetField(varName);
            if (fi.FieldType == typeof(List<int>))
            {
                int xnew = Convert.ToInt32(valString);
                int x = ((List<int>)fi.GetValue(Scene))[index];
                if (xnew != x)
                {
                    ((List<int>)fi.GetValue(Scene))[index] = xnew;
                    return true;
                }
            }
            else if (fi.FieldType == typeof(List<double>))
            {
                double xnew = Convert.ToDouble(valString);
                double x = ((List<double>)fi.GetValue(Scene))[index];
                if (xnew != x)
                {
                    ((List<double>)fi.GetValue(Scene))[index] = xnew;
                    return true;
                }
            }
            else if (fi.FieldType == typeof(List<string>))
            {
                string xnew = valString;
                string x = ((List<string>)fi.GetValue(Scene))[index];
                if (xnew != x)
                {
                    ((List<string>)fi.GetValue(Scene))[index] = xnew;
                    return true;
                }
            }
            else if (fi.FieldType == typeof(List<object>))
            {
                // For a List<object>, the text is stored as a double when both it and the current
                // element convert to numbers. If either conversion throws, the two are compared as
                // strings and the text is stored as-is. Example: element 1.5 with text "1.5"
                // compares equal, so nothing changes.
                object x = ((List<object>)fi.GetValue(Scene))[index];
                try
                {
                    double xnew = Convert.ToDouble(valString);
                    if (xnew != Convert.ToDouble(x))
                    {
                        ((List<object>)fi.GetValue(Scene))[index] = xnew;
                        return true;
                    }
                }
                catch
                {
                    if (valString != x.ToString())
                    {
                        ((List<object>)fi.GetValue(Scene))[index] = valString;
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Works like the Scene list overload, but a null list or an index at or past its end
        /// returns false without writing.
        /// </summary>
        private bool SetValFromString_List(string valString, string varName, int index, vortex10lib.Population pop)
        {
            FieldInfo fi = pop.GetType().GetField(varName);
            if (fi.FieldType == typeof(List<int>))
            {
                List<int> lit = (List<int>)fi.GetValue(pop);
                if (lit!= null && index < lit.Count)
                {
                    int xnew = Convert.ToInt32(valString);
                    int x = lit[index];
                    if (xnew != x)
                    {
                        ((List<int>)fi.GetValue(pop))[index] = xnew;
                        return true;
                    }
                }
            }
            else if (fi.FieldType == typeof(List<double>))
            {
                List<double> lid = (List<double>)fi.GetValue(pop);
                if (lid != null && index < lid.Count)
                {
                    double xnew = Convert.ToDouble(valString);
                    double x = lid[index];
                    if (xnew != x)
                    {
                        ((List<double>)fi.GetValue(pop))[index] = xnew;
                        return true;
                    }
                }
            }
            else if (fi.FieldType == typeof(List<string>))
            {
                List<string> lis = (List<string>)fi.GetValue(pop);
                if (lis != null && index < lis.Count)
                {
                    string xnew = valString;
                    string x = lis[index];
                    if (xnew != x)
                    {
                        ((List<string>)fi.GetValue(pop))[index] = xnew;
                        return true;
                    }
                }
            }
            else if (fi.FieldType == typeof(List<object>))
            {
                List<object> foo = (List<object>)fi.GetValue(pop);
                if (foo != null && index < foo.Count)
                {
                    object x = foo[index];
                    // If either the new text or the current element starts with "=", the two are
                    // compared as strings and the text is stored verbatim. Example: current "=a"
                    // with text "3" stores the string "3".
                    if (valString.Trim().StartsWith("=") || x.ToString().Trim().StartsWith("="))
                    {
                        if (valString != x.ToString())
                        {
                            ((List<object>)fi.GetValue(pop))[index] = valString;
                            return true;
                        }
                    }
                    else
                    {
                        // Otherwise the text is parsed as a number and stored as a double if it
                        // differs. If that parse, or the conversion of the current element,
                        // throws, the text is stored as a string and the method reports a change
                        // without comparing.
                        double res = 0.0;
                        try
                        {
                            res = Convert.ToDouble(valString);
                            if (res != Convert.ToDouble(x))
                            {
                                ((List<object>)fi.GetValue(pop))[index] = res;
                                return true;
                            }
                        }
                        catch
                        {
                            ((List<object>)fi.GetValue(pop))[index] = valString;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Edits the field varName2 of the catastrophe at index in the population's list varName.
        /// The list must exist and hold that index. Object subfields take a number when both the
        /// new and old values convert, and otherwise the text. Bool subfields parse "True" or
        /// "False", and other subfield types return false.
        /// </summary>
        private bool SetValFromString_ListCats(string valString, string varName, string varName2, int index, vortex10lib.Population pop)
        {
            List<catastrophe> fda = ((List<catastrophe>)pop.GetType().GetField(varName).GetValue(pop));
            catastrophe ca = fda[index];
            FieldInfo fi = ca.GetType().GetField(varName2);
            if (fi.FieldType == typeof(object))
            {
                object x = fi.GetValue(ca);
                try
                {
                    double xnew = Convert.ToDouble(valString);
                    if (xnew != Convert.ToDouble(x))
                    {
                        fi.SetValue(ca, xnew);
                        return true;
                    }
                }
                catch
                {
                    // A null current value is compared as an empty string, so blank text over null
                    // is not a change.
                    if (valString != (x == null ? "" : x.ToString()))
                    {
                        fi.SetValue(ca, valString);
                        return true;
                    }
                }
            }else if (fi.FieldType == typeof(bool))
            {
                bool x = (bool)fi.GetValue(ca);
                bool xnew = Convert.ToBoolean(valString);
                if (xnew != x)
                {
                    fi.SetValue(ca, xnew);
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Edits cell [r,c] of a Scene object[,] field. A null cell always takes the text and
        /// reports a change. Otherwise the text is stored as a double when both sides convert, or
        /// as text when they differ as strings.
        /// </summary>
        private bool SetValFromString_ObjectArray(string valString, string varName, int r, int c)
        {
            object[,] ob = (object[,])Scene.GetType().GetField(varName).GetValue(Scene);
            object o = ob[r, c];
            if (o==null)
            {
                ob[r, c] = valString;
                return true;
            }
            try
            {
                double xnew = 0.0;
                xnew = Convert.ToDouble(valString);
                if (xnew != Convert.ToDouble(o))
                {
                    ob[r, c] = xnew;
                    return true;
                }
            }
            catch
            {
                if (valString != o.ToString())
                {
                    ob[r, c] = valString;
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Writes every bound control under Ctrl back into Scene and its populations. It returns
        /// true if at least one field changed.
        /// </summary>
        public bool SetVals()
        {
            return SetValsHelper(Ctrl);
        }
        /// <summary>
        /// Mirrors GetValsHelper in the other direction, sharing its name rules and grid metadata.
        /// The result of each nested call is OR-ed into changed, so a change anywhere in the tree
        /// is reported.
        /// </summary>
        public bool SetValsHelper(Control ctrl)
        {
            bool changed = false;

            for (int i = 0; i < ctrl.Controls.Count; i++)
            {
                if (!ctrl.Controls[i].Name.StartsWith("label") && !ctrl.Controls[i].Name.StartsWith("btn"))
                {
                    if (ctrl.Controls[i].Controls.Count > 0)
                        if (SetValsHelper(ctrl.Controls[i]))
                            changed = true;
                    if (!ctrl.Controls[i].Name.StartsWith("Group"))
                    {
                        if (ctrl.Controls[i].Name.StartsWith("txt_"))
                        {
                            string f = ctrl.Controls[i].Name.Substring(ctrl.Controls[i].Name.IndexOf("_") + 1);
                            // TextBoxes whose name matches no Scene field are ignored, and the
                            // text is trimmed before conversion.
                            if (Scene.GetType().GetField(f) != null)
                            {
                                if (SetValFromString(((TextBox)ctrl.Controls[i]).Text.Trim(), f))
                                    changed = true;
                            }
                        }
                        else if (ctrl.Controls[i].Name.StartsWith("chk_"))
                        {
                            string f = ctrl.Controls[i].Name.Substring(ctrl.Controls[i].Name.IndexOf("_") + 1);
                            FieldInfo fi = Scene.GetType().GetField(f);
                            // The current bool is compared first, so an unchanged checkbox is not
                            // written and does not set changed.
                            if (fi != null && ((bool)fi.GetValue(Scene) != ((CheckBox)ctrl.Controls[i]).Checked))
                            {
                                fi.SetValue(Scene, ((CheckBox)ctrl.Controls[i]).Checked);
                                changed = true;
                            }
                        }
                        else if (ctrl.Controls[i].Name.StartsWith("radio_"))
                        {
                            string f = ctrl.Controls[i].Name.Substring(ctrl.Controls[i].Name.IndexOf("_") + 1);
                            FieldInfo fi = Scene.GetType().GetField(f);
                            if (fi != null && ((bool)fi.GetValue(Scene) != ((RadioButton)ctrl.Controls[i]).Checked))
                            {
                                fi.SetValue(Scene, ((RadioButton)ctrl.Controls[i]).Checked);
                                changed = true;
                            }
                        }
                        else if (ctrl.Controls[i].Name.StartsWith("fg_"))
                        {
                            C1FlexGrid fg = (C1FlexGrid)ctrl.Controls[i];
                            for (int r = 1; r < fg.Rows.Count; r++)
                            {
                                if (fg[r, fg.Cols.Count - 1] != null && fg[r, fg.Cols.Count - 1].ToString().Trim() != "")
                                {
                                    string s = fg[r, fg.Cols.Count - 1].ToString().Trim().Split('|')[0];
                                    string snew = fg[r, fg.Cols.Count - 1].ToString().Trim().Split('|')[1].Split(',')[0];
                                    string s2 = "";
                                    if (s.IndexOf('.') >= 0)
                                    {
                                        s2 = s.Split('.')[1];
                                        s = s.Split('.')[0];
                                    }
                                    int br = s.IndexOf("[");
                                    if (br >= 0)
                                    {
                                        string si = s.Substring(br + 1, s.Length - br - 2);
                                        s = s.Substring(0, br);
                                        if (si == ",")  // When iterating over all Population values, there is only one Grid Variable specified and 
                                        {               // the "index" tells which Population.
                                            // Columns 1 through Count-2 map to array columns 0
                                            // onward, and grid row r maps to array row r-1,
                                            // matching how GetValsHelper filled them.
                                            for (int Pc = 1; Pc < fg.Cols.Count-1; Pc++)
                                            {
                                                if (SetValFromString_ObjectArray(fg[r, Pc].ToString(), s, r - 1, Pc - 1))
                                                    changed = true;
                                            }
                                        }
                                        else
                                        {
                                            // si must be an integer when it is not ",", because
                                            // Convert.ToInt32 throws otherwise.
                                            int si2 = Convert.ToInt32(si);
                                            if (s2 == "")
                                            {
                                                for (int Pc = 0; Pc < Scene.nPops; Pc++)
                                                {
                                                    if (SetValFromString_List(fg[r, Pc + 1].ToString(), s, si2,Scene.pops[Pc]))
                                                        changed = true;
                                                }
                                            }
                                            else
                                            {
                                                for (int Pc = 0; Pc < Scene.nPops; Pc++)
                                                {
                                                    // A "fun" row passes the cell text, and a "bool" row
                                                    // passes "True" or "False" from the cell's check
                                                    // state, which Convert.ToBoolean in
                                                    // SetValFromString_ListCats accepts. Other type
                                                    // words are not written back.
                                                    if (snew=="fun"){
                                                        if (SetValFromString_ListCats(fg[r, Pc + 1].ToString(), s, s2, si2,Scene.pops[Pc]))
                                                            changed = true;
                                                    }else if (snew=="bool")
                                                    {
                                                        if (SetValFromString_ListCats((fg.GetCellCheck(r, Pc + 1) == CheckEnum.Checked).ToString(), s, s2, si2,Scene.pops[Pc]))
                                                            changed = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else                    // When iterating over all Population values, there are multiple Grid Variables specified.
                                    {   
                                        // Each population's scalar field is written from its own
                                        // column.
                                        for (int Pc = 0; Pc < Scene.nPops; Pc++)
                                        {
                                            // Column Pc+1 and the trailing metadata column must
                                            // both exist, so fewer than Pc+3 columns ends the
                                            // loop. Example: with 3 columns (fixed, one
                                            // population, metadata), Pc 0 is processed and Pc 1
                                            // stops.
                                            if (fg.Cols.Count < Pc + 3)
                                                break;
                                            // CheckEnum.None marks a plain value cell that is
                                            // parsed from text. Any other check state means the
                                            // field is a bool, set from whether the box is
                                            // Checked.
                                            if (fg.GetCellCheck(r, Pc + 1)==CheckEnum.None)
                                            {
                                                if (SetValFromString(fg[r, Pc + 1].ToString(), s, Scene.pops[Pc]))
                                                    changed = true;
                                            }
                                            else
                                            {
                                                FieldInfo fi = Scene.pops[Pc].GetType().GetField(s);
                                                if ((bool)fi.GetValue(Scene.pops[Pc]) != (fg.GetCellCheck(r, Pc + 1) == CheckEnum.Checked))
                                                {
                                                    fi.SetValue(Scene.pops[Pc], fg.GetCellCheck(r, Pc + 1) == CheckEnum.Checked);
                                                    changed = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return changed;
        }

        /// <summary>
        /// Writes the controls under Ctrl into population popIndex. It returns true if any field
        /// changed.
        /// </summary>
        public bool SetValsPop(int popIndex)
        {
            return SetValsHelperPop(Ctrl, popIndex);
        }
        /// <summary>
        /// Mirrors GetValsHelperPop for one population, following the same rules as SetValsHelper
        /// except that grids are not written.
        /// </summary>
        public bool SetValsHelperPop(Control ctrl, int popIndex)
        {
            bool changed = false;
            // The population is fetched before the loop, so an invalid popIndex throws before any
            // control is read.
            vortex10lib.Population p = Scene.pops[popIndex];
            for (int i = 0; i < ctrl.Controls.Count; i++)
            {
                if (!ctrl.Controls[i].Name.StartsWith("label") && !ctrl.Controls[i].Name.StartsWith("btn"))
                {
                    if (ctrl.Controls[i].Controls.Count > 0)
                        if (SetValsHelperPop(ctrl.Controls[i], popIndex))
                            changed = true;
                    if (!ctrl.Controls[i].Name.StartsWith("Group"))
                    {
                        if (ctrl.Controls[i].Name.StartsWith("txt_"))
                        {
                            string f = ctrl.Controls[i].Name.Substring(ctrl.Controls[i].Name.IndexOf("_") + 1);
                            if (p.GetType().GetField(f) != null)
                            {
                                if (SetValFromString(((TextBox)ctrl.Controls[i]).Text.Trim(), f, p))
                                    changed = true;
                            }
                        }
                        else if (ctrl.Controls[i].Name.StartsWith("chk_"))
                        {
                            string f = ctrl.Controls[i].Name.Substring(ctrl.Controls[i].Name.IndexOf("_") + 1);
                            FieldInfo fi = p.GetType().GetField(f);
                            if (fi != null && ((bool)fi.GetValue(p) != ((CheckBox)ctrl.Controls[i]).Checked))
                            {
                                fi.SetValue(p, ((CheckBox)ctrl.Controls[i]).Checked);
                                changed = true;
                            }
                        }
                        else if (ctrl.Controls[i].Name.StartsWith("radio_"))
                        {
                            string f = ctrl.Controls[i].Name.Substring(ctrl.Controls[i].Name.IndexOf("_") + 1);
                            FieldInfo fi = p.GetType().GetField(f);
                            if (fi != null && ((bool)fi.GetValue(p) != ((RadioButton)ctrl.Controls[i]).Checked))
                            {
                                fi.SetValue(p, ((RadioButton)ctrl.Controls[i]).Checked);
                                changed = true;
                            }
                        }
                        else if (ctrl.Controls[i].Name.StartsWith("fg_"))
                        {
                            // A grid here only shows a message box, and none of its cells are
                            // written or counted as changes.
                            MessageBox.Show("Please tell Sam that there is a problem in SetValsHelperPop");
                        }
                    }
                }
            }
            return changed;

        }

    }
}
