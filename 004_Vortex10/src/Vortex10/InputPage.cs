/*
 * Binds the controls of one input page to public fields of a vortex10lib.Scenario and its
 * populations by reflection, matching control names to field names. GetVals and GetValsPop copy
 * field values into text boxes, check boxes, radio buttons and grids. SetVals and SetValsPop read
 * the controls back through the SetValFromString family, write only values that differ, and report
 * whether anything changed. Each grid row carries a descriptor in its last column,
 * "name|type,...", which picks the field, list slot or catastrophe member for that row, with one
 * column per population. The static validators check entered text against a "type,min,max" rule
 * and show a message box when it fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using C1.C1Report;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using C1.Win.C1Report;
using VortexHelp;

namespace Vortex10
{
	/// <summary>
	/// Pairs one page's root control with the scenario it edits. Every instance method reaches its
	/// data only through these two fields.
	/// </summary>
	public class InputPage
	{
		/// <summary>
		/// Root of the control tree that the Get and Set helpers walk recursively.
		/// </summary>
		public System.Windows.Forms.UserControl Ctrl;
		/// <summary>
		/// Object whose public fields, and those of each entry in its pops list, are read and
		/// written by reflection.
		/// </summary>
		public vortex10lib.Scenario Scene;

		public InputPage(UserControl ctrl, vortex10lib.Scenario scene)
		{
			this.Ctrl = ctrl;
			this.Scene = scene;
		}

		/// <summary>
		/// Only direct children of ctrl whose exact type is C1FlexGrid are touched, so nested grids
		/// and subclasses are skipped. In each data row, the cell of population popIndex is copied
		/// into every visible column to its right. Example: with Cols.Fixed = 1 and popIndex = 2,
		/// column 3 is the source and columns 3 to Cols.Count - 1 receive its value.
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
						// The loop starts at the source column, which copies onto itself
						// unchanged. Hidden columns keep their own values.
						for (int c = popIndex + fg.Cols.Fixed; c < fg.Cols.Count; c++)
						{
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
		/// A text box with no Tag has no rule and is accepted. Otherwise the trimmed Tag string is
		/// the rule passed to ValidateValueString.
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
		/// The rule comes from the row's descriptor in the last column, after the '|'. The value
		/// checked is fg.Editor.Text, the text in the grid's cell editor, not the stored cell
		/// value. Example: descriptor "mort|double,0,100" gives the rule "double,0,100".
		/// </summary>
		public static bool ValidateFlexGrid(C1FlexGrid fg, int row)
		{
			if (fg[row, (fg.Cols.Count - 1)] == null || fg[row, (fg.Cols.Count - 1)].ToString() == "")
			{
				return true;
			}
			string tag = fg[row, (fg.Cols.Count - 1)].ToString();
			string[] split = tag.Split('|');
			// A descriptor without '|' carries no rule.
			if (split.Length == 1)
			{
				return true;
			}
			if (split[1] == "bool")//if it's a bool, no validation is necessary
			{
				return true;
			}
			return ValidateValueString(fg.Editor.Text.Trim(), split[1]);
		}
		/// <summary>
		/// The rule is comma-separated: the type first, then its arguments. "string,empty" forbids
		/// blank text, "int,min[,max]" and "double[,min[,max]]" set inclusive bounds, and "fun"
		/// accepts anything. On failure a message box is shown and false returned. Example: val
		/// "150" with rule "int,0,100" passes IsInt, exceeds 100, shows "between 0 and 100" and
		/// returns false.
		/// </summary>
		public static bool ValidateValueString(string val, string vString)
		{
			if (vString == "")
			{
				return true;
			}
			string[] split = vString.Split(',');
			// Without the "empty" flag, any string, blank included, is accepted.
			if (split[0] == "string")
			{
				if (split.Length > 1 && split[1] == "empty")
				{
					//if the string is empty but shouldnt be
					if (val.Trim() == "")
					{
						MessageBox.Show("Field cannot be empty!", "Error!");
						return false;
					}
				}
				return true;
			}
			else if (split[0] == "int" || split[0] == "Int")
			{
				// The || chain short-circuits, so Convert.ToInt32 runs only after IsInt has
				// accepted the text. Both bounds are inclusive: 0 and 100 pass "int,0,100".
				if (!JPUtils.IsInt(val) || (Convert.ToInt32(val) < Convert.ToInt32(split[1])) || (split.Length > 2 && Convert.ToInt32(val) > Convert.ToInt32(split[2])))
				{
					if (split.Length > 2)
						MessageBox.Show("Please enter an Integer between " + split[1] + " and " + split[2] + ".", "Error!");
					else MessageBox.Show("Please enter an Integer greater than or equal to " + split[1] + ".", "Error!");
					return false;
				}
				return true;
			}
			else if (split[0] == "double" || split[0] == "Double")
			{
				// For doubles both bounds are optional. A bare "double" only checks that the text
				// parses.
				if (!JPUtils.IsDouble(val) || (split.Length > 1 && (Convert.ToDouble(val) < Convert.ToDouble(split[1]))) || (split.Length > 2 && Convert.ToDouble(val) > Convert.ToDouble(split[2])))
				{
					if (split.Length > 2)
						MessageBox.Show("Please enter an decimal value between " + split[1] + " and " + split[2] + ".", "Error!");
					else if (split.Length > 1) MessageBox.Show("Please enter an decimal value greater than or equal to " + split[1] + ".", "Error!");
					else MessageBox.Show("Please enter an decimal value.", "Error!");
					return false;
				}
				return true;
			}
			else if (split[0] == "fun" || split[0] == "Fun")//functions can contain anything
			{
				return true;
			}
			else
			{
				// An unrecognized type shows a message but still returns true, so the value is
				// accepted.
				MessageBox.Show("An item is trying to be validated and an error has occured. Talk to Dana.");
				return true;
			}
		}

		/// <summary>
		/// Recursive fill of controls from Scene fields. Controls named "label..." or "btn..." are
		/// skipped along with their children. Any other control with children is descended into
		/// first. Then, unless its name starts with "Group", it is handled by its prefix, and the
		/// text after the first underscore is the field name. When no field of that name exists,
		/// the control is left as it is.
		/// </summary>
		private void GetValsHelper(Control ctrl)
		{
			for (int c = 0; c < ctrl.Controls.Count; c++)
			{
				if (!ctrl.Controls[c].Name.StartsWith("label") && !ctrl.Controls[c].Name.StartsWith("btn"))
				{
					if (ctrl.Controls[c].Controls.Count > 0)
					{
						GetValsHelper(ctrl.Controls[c]);
					}
					if (!ctrl.Controls[c].Name.StartsWith("Group"))
					{
						if (ctrl.Controls[c].Name.StartsWith("txt_"))
						{
							string varName = ctrl.Controls[c].Name.Substring(ctrl.Controls[c].Name.IndexOf('_') + 1);//everything after the underscore
							FieldInfo fi = this.Scene.GetType().GetField(varName);
							if (fi != null)
							{
								object obj = fi.GetValue(this.Scene);
								string val = "";
								// A value whose text is "Empty" is shown as a blank, as in the
								// grid branches below.
								if (obj != null && obj.ToString() != "Empty")
								{
									val = obj.ToString();
								}
								((TextBox)ctrl.Controls[c]).Text = val;
							}
						}
						else if (ctrl.Controls[c].Name.StartsWith("chk_"))
						{
							// The field must hold a bool, since it is unboxed directly into
							// Checked.
							string varName = ctrl.Controls[c].Name.Substring(ctrl.Controls[c].Name.IndexOf('_') + 1);//everything after the underscore) 
							FieldInfo fi = this.Scene.GetType().GetField(varName);
							if (fi != null)
							{
								((CheckBox)ctrl.Controls[c]).Checked = (bool)fi.GetValue(this.Scene);
							}							
						}
						else if (ctrl.Controls[c].Name.StartsWith("radio_"))
						{
							string varName = ctrl.Controls[c].Name.Substring(ctrl.Controls[c].Name.IndexOf('_') + 1);//everything after the underscore
							FieldInfo fi = this.Scene.GetType().GetField(varName);
							if (fi != null)
							{
								((RadioButton)ctrl.Controls[c]).Checked = (bool)fi.GetValue(this.Scene);
							}
						}
						else if (ctrl.Controls[c].Name.StartsWith("fg_"))
						{
							// Row 0 is not read. For each later row, the last column holds a
							// descriptor such as "cat[1].sev|fun". A ".member" part selects a
							// member of a list element, and "[i]" or "[,]" selects a list slot or
							// a 2D array.
							C1FlexGrid fg = (C1FlexGrid)ctrl.Controls[c];
							for (int r = 1; r < fg.Rows.Count; r++)//how many rows to those grids have?
							{
								if (fg[r, (fg.Cols.Count - 1)] != null && fg[r, (fg.Cols.Count - 1)].ToString().Trim() != "")
								{
									string totalString = fg[r, (fg.Cols.Count - 1)].ToString().Trim();
									string varName = totalString.Split('|')[0];
									// The type is the text between '|' and the first comma, so the
									// descriptor must contain '|'.
									string varType = totalString.Split('|')[1].Split(',')[0];
									string varName2 = "";
									// The dot split runs before the bracket is parsed. Example:
									// "cat[1].sev" becomes varName "cat[1]" and varName2 "sev".
									if (varName.IndexOf('.') >= 0)
									{
										varName2 = varName.Split('.')[1];
										varName = varName.Split('.')[0];
									}
									//if the fields is a "list" its within two square brackets on either side, like this: veg_disp_tech[0]							
									int listIndex = varName.IndexOf('[');
									if (listIndex >= 0)
									{
										// The length drops both brackets on the assumption that
										// ']' is the last character. Example: "veg[12]" has length
										// 7 and '[' at 3, so Substring(4, 2) gives "12".
										string index = varName.Substring(listIndex + 1, varName.Length - listIndex - 2);//get the index out
										varName = varName.Substring(0, listIndex);
										// "[,]" binds the row to a 2D object array on the Scene
										// itself. Grid cell (r, col) maps to array element [r-1,
										// col-1], and the descriptor column is excluded.
										if (index == ",")
										{
											for (int col = 1; col < fg.Cols.Count - 1; col++)
											{
												FieldInfo fi = this.Scene.GetType().GetField(varName);
												object[,] obj = (object[,])fi.GetValue(this.Scene);
												object obj2 = obj[r - 1, col - 1];
												if (obj2 == null || obj2.ToString() == "Empty")
												{
													fg[r, col] = "";
												}
												else fg[r, col] = obj2;
											}
										}
										else
										{
											// Column p+1 shows population p, so the grid needs at
											// least nPops + 1 columns before the descriptor.
											int intOfIndex = Convert.ToInt32(index);
											for (int p = 0; p < this.Scene.nPops; p++)
											{
												if (varName2 == "")
												{
													FieldInfo fi = this.Scene.pops[p].GetType().GetField(varName);
													// The list's element type follows varType. "fun"
													// reads a List<object> and shows a blank when the
													// list is null, too short or holds "Empty". "double"
													// and "int" index their lists directly. Any other
													// varType leaves the cell as it is.
													if (varType == "fun")
													{
														System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)fi.GetValue(this.Scene.pops[p]);
														if (list == null || list.Count <= intOfIndex || list[intOfIndex].ToString() == "Empty")
														{
															fg[r, p + 1] = "";
														}
														else fg[r, p + 1] = list[intOfIndex];
													}
													else if (varType == "double")
													{
														double val = ((System.Collections.Generic.List<double>)fi.GetValue(this.Scene.pops[p]))[intOfIndex];
														fg[r, p + 1] = val;
													}
													else if (varType == "int")
													{
														int val = ((System.Collections.Generic.List<int>)fi.GetValue(this.Scene.pops[p]))[intOfIndex];
														fg[r, p + 1] = val;
													}
												}
												else
												{
													// With a member name, the field must be a
													// List<catastrophe>. Member varName2 of element
													// intOfIndex is shown as a value for "fun" or as a
													// check box for "bool".
													FieldInfo fi = this.Scene.pops[p].GetType().GetField(varName);
													if (fi.FieldType == typeof(System.Collections.Generic.List<vortex10lib.catastrophe>))
													{
														vortex10lib.catastrophe cat = ((System.Collections.Generic.List<vortex10lib.catastrophe>)fi.GetValue(this.Scene.pops[p]))[intOfIndex]; //get a cat
														FieldInfo fi2 = cat.GetType().GetField(varName2);//get the variable out of the cat
														if (varType == "fun")
														{
															object obj = fi2.GetValue(cat);
															if (obj == null || obj.ToString() == "Empty")
															{
																fg[r, p + 1] = "";
															}
															else fg[r, p + 1] = obj;
														}
														else if (varType == "bool")
														{
															if ((bool)fi2.GetValue(cat))
															{
																fg.SetCellCheck(r, p + 1, CheckEnum.Checked);
															}
															else fg.SetCellCheck(r, p + 1, CheckEnum.Unchecked);
														}
													}
												}
											}
										}
									}
									else//its not a list variable
									{
										// A plain field per population: a bool becomes a check box
										// state, and anything else becomes the value, or a blank
										// for null or "Empty".
										for (int p = 0; p < this.Scene.nPops; p++)
										{
											FieldInfo fi = this.Scene.pops[p].GetType().GetField(varName);
											if (fi.FieldType == typeof(bool))
											{
												if (Convert.ToBoolean(fi.GetValue(this.Scene.pops[p])))
												{
													fg.SetCellCheck(r, p + 1, CheckEnum.Checked);
												}
												else fg.SetCellCheck(r, p + 1, CheckEnum.Unchecked);
											}
											else
											{
												object obj = fi.GetValue(this.Scene.pops[p]);
												if (obj == null || obj.ToString() == "Empty")
												{
													fg[r, p + 1] = "";
												}
												else fg[r, p + 1] = obj;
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
		/// Public entry point that fills the whole page from the Scene.
		/// </summary>
		public void GetVals()
		{
			GetValsHelper(this.Ctrl);
		}

		/// <summary>
		/// Same walk and name rules as GetValsHelper, but the fields come from the single
		/// population pops[popIndex]. Grids are not bound on this path; a message box is shown
		/// instead.
		/// </summary>
		private void GetValsHelperPop(Control ctrl, int popIndex)
		{
			for (int c = 0; c < ctrl.Controls.Count; c++)
			{
				if (!ctrl.Controls[c].Name.StartsWith("label") && !ctrl.Controls[c].Name.StartsWith("btn"))
				{
					if (ctrl.Controls[c].Controls.Count > 0)
					{
						GetValsHelperPop(ctrl.Controls[c], popIndex);
					}
					if (!ctrl.Controls[c].Name.StartsWith("Group"))
					{
						// popIndex must be a valid index into Scene.pops for every non-skipped
						// control.
						vortex10lib.Population pop = this.Scene.pops[popIndex];
						if (ctrl.Controls[c].Name.StartsWith("txt_"))
						{
							string varName = ctrl.Controls[c].Name.Substring(ctrl.Controls[c].Name.IndexOf('_') + 1);//everything after the underscore
							FieldInfo fi = pop.GetType().GetField(varName);
							if (fi != null)
							{
								object obj = fi.GetValue(pop);
								string val = "";
								if (obj != null && obj.ToString() != "Empty")
								{
									val = obj.ToString();
								}
								((TextBox)ctrl.Controls[c]).Text = val;
							}
						}
						else if (ctrl.Controls[c].Name.StartsWith("chk_"))
						{
							string varName = ctrl.Controls[c].Name.Substring(ctrl.Controls[c].Name.IndexOf('_') + 1);//everything after the underscore) 
							FieldInfo fi = pop.GetType().GetField(varName);
							if (fi != null)
							{
								((CheckBox)ctrl.Controls[c]).Checked = (bool)fi.GetValue(pop);
							}
						}
						else if (ctrl.Controls[c].Name.StartsWith("radio_"))
						{
							string varName = ctrl.Controls[c].Name.Substring(ctrl.Controls[c].Name.IndexOf('_') + 1);//everything after the underscore
							FieldInfo fi = pop.GetType().GetField(varName);
							if (fi != null)
							{
								((RadioButton)ctrl.Controls[c]).Checked = (bool)fi.GetValue(pop);
							}
						}
						else if (ctrl.Controls[c].Name.StartsWith("fg_"))
						{
							MessageBox.Show("Please tell Dana that there is a problem in GetValsHelperPop");
						}
					}
				}
			}
		}

		public void GetValsPop(int popIndex)
		{
			GetValsHelperPop(this.Ctrl, popIndex);
		}


		/// <summary>
		/// The text is converted to the field's declared type. Convert throws on unparsable text
		/// for int and double fields, so the text is expected to pass validation first. For any
		/// other field type, newVal stays null. The values are compared by ToString and the field
		/// is written only when they differ, returning true. Example: double field 2.5 and text
		/// "2.50" both print "2.5", so nothing is written and false is returned.
		/// </summary>
		private bool SetValFromString(string valString, string varName)
		{
			System.Reflection.FieldInfo fi = this.Scene.GetType().GetField(varName);
			object val = fi.GetValue(this.Scene);
			
			object newVal = null;
			if (fi.FieldType == typeof(int))
			{
				newVal = Convert.ToInt32(valString);
			}
			else if (fi.FieldType == typeof(double))
			{
				newVal = Convert.ToDouble(valString);
			}
			else if (fi.FieldType == typeof(string))
			{
				newVal = valString;
			}
			else if (fi.FieldType == typeof(object))
			{
				// An object field holds a number when the text parses and the raw string
				// otherwise. Blank text fails the parse and is stored as an empty string.
				try
				{
					newVal = Convert.ToDouble(valString);
				}
				catch
				{
					newVal = valString;
				}
			}
			//if the values are different, or one of them is null while the other isnt...
			if ((newVal == null && val != null) || (newVal != null && val == null) || (newVal != null && val != null && newVal.ToString() != val.ToString()))
			{
				fi.SetValue(this.Scene, newVal);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Population counterpart of the Scene overload, with a different rule for object fields.
		/// </summary>
		private bool SetValFromString(string valString, string varName, vortex10lib.Population pop)
		{
			System.Reflection.FieldInfo fi = pop.GetType().GetField(varName);
			object val = fi.GetValue(pop);
			object newVal = null;
			if (fi.FieldType == typeof(int))
			{
				newVal = Convert.ToInt32(valString);
			}
			else if (fi.FieldType == typeof(double))
			{
				newVal = Convert.ToDouble(valString);
			}
			else if (fi.FieldType == typeof(string))
			{
				newVal = valString;
			}
			else if (fi.FieldType == typeof(object))
			{
				// Blank text is stored as null here, and text starting with "=" is kept verbatim
				// without trying a number parse.
				if (valString.Trim() == "")
				{
					newVal = null;
				}
				else if (valString.Trim().StartsWith("="))
				{
					newVal = valString;
				}
				else
				{
					try
					{
						newVal = Convert.ToDouble(valString);
					}
					catch
					{
						newVal = valString;
					}
				}
			}
			//if the values are different, or one of them is null while the other isnt...
			if ((newVal == null && val != null) || (newVal != null && val == null) || (newVal != null && val != null && newVal.ToString() != val.ToString()))
			{
				fi.SetValue(pop, newVal);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Writes one slot of a Scene list field chosen by its element type, returning true only
		/// when the slot changed. The index is not checked against the list's length in this
		/// overload.
		/// </summary>
		private bool SetValFromString_List(string valString, string varName, int index)
		{
			System.Reflection.FieldInfo fi = this.Scene.GetType().GetField(varName);
			if (fi.FieldType == typeof(System.Collections.Generic.List<int>))
			{
				int newVal = Convert.ToInt32(valString);
				int val = ((System.Collections.Generic.List<int>)fi.GetValue(this.Scene))[index];
				if (newVal != val)
				{
					((System.Collections.Generic.List<int>)fi.GetValue(this.Scene))[index] = newVal;
					return true;
				}
			}
			else if (fi.FieldType == typeof(System.Collections.Generic.List<double>))
			{
				double newVal = Convert.ToDouble(valString);
				double val = ((System.Collections.Generic.List<double>)fi.GetValue(this.Scene))[index];
				if (newVal != val)
				{
					((System.Collections.Generic.List<double>)fi.GetValue(this.Scene))[index] = newVal;
					return true;
				}
			}
			else if (fi.FieldType == typeof(System.Collections.Generic.List<string>))
			{
				string val = ((System.Collections.Generic.List<string>)fi.GetValue(this.Scene))[index];
				if (valString != val)
				{
					((System.Collections.Generic.List<string>)fi.GetValue(this.Scene))[index] = valString;
					return true;
				}
			}
			else if (fi.FieldType == typeof(System.Collections.Generic.List<object>))
			{
				// A new value is stored as a double only when both the new text and the old value
				// parse. If either parse throws, the catch compares the strings instead. Example:
				// old 3.0 and text "3" compare equal, so nothing is written.
				object val = ((System.Collections.Generic.List<object>)fi.GetValue(this.Scene))[index];
				try
				{
					double newVal = Convert.ToDouble(valString);
					if (newVal != Convert.ToDouble(val))
					{
						((System.Collections.Generic.List<object>)fi.GetValue(this.Scene))[index] = newVal;
						return true;
					}
				}
				catch
				{
					if (valString != val.ToString())
					{
						((System.Collections.Generic.List<object>)fi.GetValue(this.Scene))[index] = valString;
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Population counterpart. A null list, or an index at or beyond Count, returns false
		/// without writing.
		/// </summary>
		private bool SetValFromString_List(string valString, string varName, int index, vortex10lib.Population pop)
		{
			System.Reflection.FieldInfo fi = pop.GetType().GetField(varName);
			if (fi.FieldType == typeof(System.Collections.Generic.List<int>))
			{
				System.Collections.Generic.List<int> list = (System.Collections.Generic.List<int>)fi.GetValue(pop);
				if (list != null && index < list.Count)
				{
					int newVal = Convert.ToInt32(valString);
					int val = list[index];
					if (newVal != val)
					{
						((System.Collections.Generic.List<int>)fi.GetValue(pop))[index] = newVal;
						return true;
					}
				}
			}
			else if (fi.FieldType == typeof(System.Collections.Generic.List<double>))
			{
				System.Collections.Generic.List<double> list = (System.Collections.Generic.List<double>)fi.GetValue(pop);
				if (list != null && index < list.Count)
				{
					double newVal = Convert.ToDouble(valString);
					double val = list[index];
					if (newVal != val)
					{
						((System.Collections.Generic.List<double>)fi.GetValue(pop))[index] = newVal;
						return true;
					}
				}
			}
			else if (fi.FieldType == typeof(System.Collections.Generic.List<string>))
			{
				System.Collections.Generic.List<string> list = (System.Collections.Generic.List<string>)fi.GetValue(pop);
				if (list != null && index < list.Count)
				{
					string val = list[index];
					if (valString != val)
					{
						((System.Collections.Generic.List<string>)fi.GetValue(pop))[index] = valString;
						return true;
					}
				}
			}
			else if (fi.FieldType == typeof(System.Collections.Generic.List<object>))
			{
				System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)fi.GetValue(pop);
				if (list != null && index < list.Count)
				{
					object val = list[index];
					// When either side starts with "=", both are treated as text and compared as
					// strings.
					if (valString.Trim().StartsWith("=") || val.ToString().Trim().StartsWith("="))
					{
						if (valString != val.ToString())
						{
							((System.Collections.Generic.List<object>)fi.GetValue(pop))[index] = valString;
							return true;
						}
					}
					else
					{
						// If the numeric parse fails, the catch stores the text and returns true
						// without comparing it to the old value.
						double newVal = 0.0;
						try
						{
							newVal = Convert.ToDouble(valString);
							if (newVal != Convert.ToDouble(val))
							{
								((System.Collections.Generic.List<object>)fi.GetValue(pop))[index] = newVal;
								return true;
							}
						}
						catch
						{
							((System.Collections.Generic.List<object>)fi.GetValue(pop))[index] = valString;
							return true;
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Edits member varName2 of catastrophe element index in a population's list field. An
		/// object member follows the numeric-then-string comparison. A bool member parses "True" or
		/// "False", the strings SetValsHelper builds from a cell's check state.
		/// </summary>
		private bool SetValFromString_ListCats(string valString, string varName, string varName2, int index, vortex10lib.Population pop)
		{
			System.Reflection.FieldInfo fi = pop.GetType().GetField(varName);
			vortex10lib.catastrophe cat = ((System.Collections.Generic.List<vortex10lib.catastrophe>)fi.GetValue(pop))[index]; //get a cat
			System.Reflection.FieldInfo fi2 = cat.GetType().GetField(varName2);//get the variable out of the cat
			if (fi2.FieldType == typeof(object))
			{
				object val = fi2.GetValue(cat);
				try
				{
					double newVal = Convert.ToDouble(valString);
					if (newVal != Convert.ToDouble(val))
					{
						fi2.SetValue(cat, newVal);
						return true;
					}
				}
				catch
				{
					// A null old value compares as "", so blank text over null is not a change.
					if (valString != (val == null ? "" : val.ToString()))
					{
						fi2.SetValue(cat, valString);
						return true;
					}
				}
			}
			else if (fi2.FieldType == typeof(bool))//must be a bool value that is stored in cat
			{
				bool oldVal = (bool)fi2.GetValue(cat);
				bool newVal = Convert.ToBoolean(valString);
				if (newVal != oldVal)
				{
					fi2.SetValue(cat, newVal);
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// r and c are zero-based array indices, the grid row and column minus one. An empty (null)
		/// element takes the text unconditionally and reports a change.
		/// </summary>
		private bool SetValFromString_ObjectArray(string valString, string varName, int r, int c)
		{
			System.Reflection.FieldInfo fi = this.Scene.GetType().GetField(varName);
			object[,] obj = (object[,])fi.GetValue(this.Scene);
			object val = obj[r, c];
			if (val == null)
			{
				obj[r, c] = valString;
				return true;
			}
			try
			{
				double newVal = 0; 
				newVal = Convert.ToDouble(valString);
				if (newVal != Convert.ToDouble(val))
				{
					obj[r, c] = newVal;
					return true;
				}
			}
			catch
			{
				if (valString != val.ToString())
				{
					obj[r, c] = valString;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Public entry point. Returns true if any Scene or population field was changed.
		/// </summary>
		public bool SetVals()
		{
			return this.SetValsHelper(this.Ctrl);
		}
		/// <summary>
		/// Reverse of GetValsHelper, using the same skip, recursion and prefix rules. A change
		/// reported by any child or by this level makes the method return true.
		/// </summary>
		public bool SetValsHelper(Control ctrl)
		{
			bool hasChanged = false;
			for (int c = 0; c < ctrl.Controls.Count; c++)
			{
				if (!ctrl.Controls[c].Name.StartsWith("label") && !ctrl.Controls[c].Name.StartsWith("btn"))
				{
					if (ctrl.Controls[c].Controls.Count > 0)
					{
						if (SetValsHelper(ctrl.Controls[c]))
						{
							hasChanged = true;
						}
					}
					if (!ctrl.Controls[c].Name.StartsWith("Group"))
					{
						if (ctrl.Controls[c].Name.StartsWith("txt_"))
						{
							string varName = ctrl.Controls[c].Name.Substring(ctrl.Controls[c].Name.IndexOf('_') + 1);//everything after the underscore
							// This lookup only skips names with no matching field;
							// SetValFromString looks the field up again itself.
							System.Reflection.FieldInfo fi = this.Scene.GetType().GetField(varName);
							if (fi != null)
							{
								if (SetValFromString(((TextBox)ctrl.Controls[c]).Text.Trim(), varName))
								{
									hasChanged = true;
								}
							}
						}
						else if (ctrl.Controls[c].Name.StartsWith("chk_"))
						{
							string varName = ctrl.Controls[c].Name.Substring(ctrl.Controls[c].Name.IndexOf('_') + 1);//everything after the underscore) 
							FieldInfo fi = this.Scene.GetType().GetField(varName);
							if (fi != null)
							{
								bool checkedState = (bool)fi.GetValue(this.Scene);
								if (checkedState != ((CheckBox)ctrl.Controls[c]).Checked)
								{
									fi.SetValue(this.Scene, ((CheckBox)ctrl.Controls[c]).Checked);
									hasChanged = true;
								}
							}
						}
						else if (ctrl.Controls[c].Name.StartsWith("radio_"))
						{
							string varName = ctrl.Controls[c].Name.Substring(ctrl.Controls[c].Name.IndexOf('_') + 1);//everything after the underscore
							FieldInfo fi = this.Scene.GetType().GetField(varName);
							if (fi != null)
							{
								bool checkedState = (bool)fi.GetValue(this.Scene);
								if (checkedState != ((RadioButton)ctrl.Controls[c]).Checked)
								{
									fi.SetValue(this.Scene, ((RadioButton)ctrl.Controls[c]).Checked);
									hasChanged = true;
								}
							}
						}
						else if (ctrl.Controls[c].Name.StartsWith("fg_"))
						{
							C1FlexGrid fg = (C1FlexGrid)ctrl.Controls[c];
							for (int r = 1; r < fg.Rows.Count; r++)//how many rows to those grids have?
							{
								if (fg[r, (fg.Cols.Count - 1)] != null && fg[r, (fg.Cols.Count - 1)].ToString().Trim() != "")
								{
									string totalString = fg[r, (fg.Cols.Count - 1)].ToString().Trim();
									string varName = totalString.Split('|')[0];
									string varType = totalString.Split('|')[1].Split(',')[0];
									string varName2 = "";
									if (varName.IndexOf('.') >= 0)
									{
										varName2 = varName.Split('.')[1];
										varName = varName.Split('.')[0];
									}
									//if the fields is a "list" its within two square brackets on either side, like this: veg_disp_tech[0]							
									int listIndex = varName.IndexOf('[');
									if (listIndex >= 0)
									{
										string index = varName.Substring(listIndex + 1, varName.Length - listIndex - 2);//get the index out
										varName = varName.Substring(0, listIndex);
										// The "[,]" rows write back into the Scene's 2D array,
										// cell by cell.
										if (index == ",")
										{
											for (int col = 1; col < fg.Cols.Count - 1; col++)
											{
												if (SetValFromString_ObjectArray(fg[r, col].ToString(), varName, r - 1, col - 1))
												{
													hasChanged = true;
												}
											}
										}
										else
										{
											// A list slot per population. Rows with a member name
											// go to the catastrophe path, and the others go to the
											// population list overload.
											int intOfIndex = Convert.ToInt32(index);
											if (varName2 == "")
											{
												for (int p = 0; p < this.Scene.nPops; p++)
												{
													if (SetValFromString_List(fg[r, p + 1].ToString(), varName, intOfIndex, this.Scene.pops[p]))
													{
														hasChanged = true;
													}
												}
											}
											else
											{
												for (int p = 0; p < this.Scene.nPops; p++)
												{
													// "fun" passes the cell text, and "bool" passes the
													// check state as "True" or "False". Any other
													// varType is not written back.
													if (varType == "fun")
													{
														if (SetValFromString_ListCats(fg[r, p + 1].ToString(), varName, varName2, intOfIndex, this.Scene.pops[p]))
														{
															hasChanged = true;
														}
													}
													else if (varType == "bool")
													{
														if (SetValFromString_ListCats((fg.GetCellCheck(r, p + 1) == CheckEnum.Checked).ToString(), varName, varName2, intOfIndex, this.Scene.pops[p]))
														{
															hasChanged = true;
														}
													}
												}
											}
										}
									}
									else// must be a single variable in each population
									{
										for (int p = 0; p < this.Scene.nPops; p++)
										{
											// CheckEnum.None means the cell has no check box, so
											// its text is parsed. Cells given a check box, which
											// GetValsHelper does for bool fields, write the
											// Checked state straight into the bool field.
											if (fg.GetCellCheck(r, p + 1) == CheckEnum.None)
											{
												if (SetValFromString(fg[r, p + 1].ToString(), varName, this.Scene.pops[p]))
												{
													hasChanged = true;
												}
											}
											else
											{
												FieldInfo fi = this.Scene.pops[p].GetType().GetField(varName);
												bool checkedState = (bool)fi.GetValue(this.Scene.pops[p]);
												if (checkedState != (fg.GetCellCheck(r, p + 1) == CheckEnum.Checked))
												{
													fi.SetValue(this.Scene.pops[p], (fg.GetCellCheck(r, p + 1) == CheckEnum.Checked));
													hasChanged = true;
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
			return hasChanged;
		}

		/// <summary>
		/// Writes the page back into the single population pops[popIndex]. Returns true if any
		/// field changed.
		/// </summary>
		public bool SetValsPop(int popIndex)
		{
			return this.SetValsHelperPop(this.Ctrl, popIndex);
		}
		public bool SetValsHelperPop(Control ctrl, int popIndex)
		{
			bool hasChanged = false;
			// The population is fetched once, before the loop, so popIndex must be valid even when
			// the page has no bound controls.
			vortex10lib.Population pop = this.Scene.pops[popIndex];

			for (int c = 0; c < ctrl.Controls.Count; c++)
			{
				if (!ctrl.Controls[c].Name.StartsWith("label") && !ctrl.Controls[c].Name.StartsWith("btn"))
				{
					if (ctrl.Controls[c].Controls.Count > 0)
					{
						if (SetValsHelperPop(ctrl.Controls[c], popIndex))
						{
							hasChanged = true;
						}
					}
					if (!ctrl.Controls[c].Name.StartsWith("Group"))
					{
						if (ctrl.Controls[c].Name.StartsWith("txt_"))
						{
							string varName = ctrl.Controls[c].Name.Substring(ctrl.Controls[c].Name.IndexOf('_') + 1);//everything after the underscore
							System.Reflection.FieldInfo fi = pop.GetType().GetField(varName);
							if (fi != null)
							{
								if (SetValFromString(((TextBox)ctrl.Controls[c]).Text.Trim(), varName, pop))
								{
									hasChanged = true;
								}
							}
						}
						else if (ctrl.Controls[c].Name.StartsWith("chk_"))
						{
							string varName = ctrl.Controls[c].Name.Substring(ctrl.Controls[c].Name.IndexOf('_') + 1);//everything after the underscore) 
							FieldInfo fi = pop.GetType().GetField(varName);
							if (fi != null)
							{
								bool checkedState = (bool)fi.GetValue(pop);
								if (checkedState != ((CheckBox)ctrl.Controls[c]).Checked)
								{
									fi.SetValue(pop, ((CheckBox)ctrl.Controls[c]).Checked);
									hasChanged = true;
								}
							}
						}
						else if (ctrl.Controls[c].Name.StartsWith("radio_"))
						{
							string varName = ctrl.Controls[c].Name.Substring(ctrl.Controls[c].Name.IndexOf('_') + 1);//everything after the underscore
							FieldInfo fi = pop.GetType().GetField(varName);
							if (fi != null)
							{
								bool checkedState = (bool)fi.GetValue(pop);
								if (checkedState != ((RadioButton)ctrl.Controls[c]).Checked)
								{
									fi.SetValue(pop, ((RadioButton)ctrl.Controls[c]).Checked);
									hasChanged = true;
								}
							}
						}
						else if (ctrl.Controls[c].Name.StartsWith("fg_"))
						{
							// Grids are not written back on the population path; a message box is
							// shown instead.
							MessageBox.Show("Please tell Dana that there is a problem in SetValsHelperPop");
						}
					}
				}
			}

			return hasChanged;
		}
	}
}
