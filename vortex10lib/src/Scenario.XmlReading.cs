/*
 * Loads one scenario from a project file that holds several scenarios into this Scenario's fields,
 * its populations and its state-variable lists. First, if the number format the file was saved in
 * differs from the current one, the whole file is rewritten on disk with its decimal separator
 * swapped, and a one-time warning is shown. The file is then parsed with XmlDocument and an
 * XPathNavigator, the sc-th Scenario element is selected, and its sections are read in a fixed
 * order, ending with the per-population blocks. That order matters because later sections size and
 * index their lists with values read earlier: nPops, fba, mba, maxage, ncats and PropAgeDistrib. A
 * missing element leaves its field unchanged unless a default is set, and any exception makes the
 * method return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using XPath = System.Xml.XPath;

namespace vortex10lib
{
	public partial class Scenario
	{
		/// <summary>
		/// Reads settings for a particular scenario from a Vortex project file containing multiple scenarios
		/// </summary>
		/// <param name="sc">Index of the scenario to be read</param>
		/// <param name="filename">Name of the Vortex project file containing the scenario</param>
		/// <returns>Success or failure of the operation</returns>
		private bool ReadXMLScenario(int sc, string filename)
		{
			// First stage: convert the file's number format on disk. Any exception here (reading,
			// the dialog or writing) returns false before any XML is parsed.
			try {
				//	This function now converts the vpj from saved mode to the current mode, on the fly

				if (!System.IO.File.Exists(filename)) {
					return (false);
				}
				// Conversion runs only when the current and saved formats disagree. When they
				// match, the file is parsed as it stands.
				if (vpj.IsCurrentFormatEU != vpj.IsSavedFormatEU) {
					// The file is read as a list of lines. A null result is treated as a read
					// failure.
					List<string> theStuff = ReadFileToList(filename);
					if (theStuff == null) {
						return (false);
					}
					// The default pair replaces ',' with '.' (EU to US). The branch below reverses
					// the pair when the current format is EU, so '.' becomes ','.
					char ch = Convert.ToChar(","), ch2 = Convert.ToChar(".");
					if (vpj.IsCurrentFormatEU) {
						ch = Convert.ToChar(".");
						ch2 = Convert.ToChar(",");
						// didConversion limits the warning to the first conversion. Later calls
						// convert silently because the flag is set after the file is written.
						if (!didConversion) {
							MessageBox.Show("Project file was converted from US to EU data format. You must re-run all scenarios to get output also into the proper format.");
						}
					} else {
						if (!didConversion) {
							MessageBox.Show("Project file was converted from EU to US data format. You must re-run all scenarios to get output also into the proper format.");
						}
					}
					// Every line from index 1 onward has every occurrence of ch replaced. The line
					// at index 0 is left exactly as read.
					for (int n = 1; n < theStuff.Count; n++) {
						theStuff[n] = theStuff[n].Replace(ch, ch2);
					}
					// The converted lines overwrite the original file, so the XML load below reads
					// the converted text and not the saved one.
					WriteListToFile(filename, theStuff);
					didConversion = true;
				}
			} catch {
				return (false);
			}

			// Second stage: parse and assign. Any exception in this block returns false, and
			// fields assigned before the failing element keep their new values. Such exceptions
			// include a malformed number, a bad boolean, or an index outside a list.
			try {
				System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
				// Load reads the file from disk again, after any rewrite above.
				xmlDoc.Load(filename);

				XPath.XPathNavigator nav;
				// Create a navigator to query with XPath.
				nav = xmlDoc.CreateNavigator();
				// The navigator starts at the document node. Moving to its first child puts it on
				// the root element, whose Scenario children are then selected.
				nav.MoveToFirstChild();

				XPath.XPathNodeIterator it = nav.Select("Scenario");
				// The loop calls MoveNext sc + 1 times because a new iterator sits before its
				// first node. Example: sc = 0 gives one call and the first Scenario; sc = 2 gives
				// three calls and the third Scenario.
				for (int n = 0; n <= sc; n++) {
					it.MoveNext();
				}
				XPath.XPathNodeIterator it2;
				// Each note string is assigned only when its element exists, so an absent note
				// keeps whatever value the field already had.
				XPath.XPathNodeIterator itNotes = it.Current.Select("Notes");
				if (itNotes.MoveNext()) {
					it2 = itNotes.Current.Select("Scene");
					if (it2.MoveNext()) { 
						SceneNotes = it2.Current.Value;
					}
					it2 = itNotes.Current.Select("Species");
					if (it2.MoveNext()) { 
						SpeciesNotes = it2.Current.Value;
					}
					it2 = itNotes.Current.Select("StateVar");
					if (it2.MoveNext()) {
						StateVarNotes = it2.Current.Value;
					}
					it2 = itNotes.Current.Select("Dispersal");
					if (it2.MoveNext()) {
						DispersalNotes = it2.Current.Value;
					}
					it2 = itNotes.Current.Select("ReproSystem");
					if (it2.MoveNext()) {
						ReproSystemNotes = it2.Current.Value;
					}
					it2 = itNotes.Current.Select("ReproRates");
					if (it2.MoveNext()) {
						ReproRatesNotes = it2.Current.Value;
					}
					it2 = itNotes.Current.Select("Mortality");
					if (it2.MoveNext()) {
						MortalityNotes = it2.Current.Value;
					}
					it2 = itNotes.Current.Select("Catastrophe");
					if (it2.MoveNext()) {
						CatastropheNotes = it2.Current.Value;
					}
					it2 = itNotes.Current.Select("MateMonop");
					if (it2.MoveNext()) { 
						MateMonopNotes = it2.Current.Value;
					}
					it2 = itNotes.Current.Select("InitN");
					if (it2.MoveNext()) {
						InitNNotes = it2.Current.Value;
					}
					it2 = itNotes.Current.Select("K");
					if (it2.MoveNext()) { 
						KNotes = it2.Current.Value;
					}
					it2 = itNotes.Current.Select("Harvest");
					if (it2.MoveNext()) { 
						HarvestNotes = it2.Current.Value;
					}
					it2 = itNotes.Current.Select("Supplementation");
					if (it2.MoveNext()) {
						SupplementationNotes = it2.Current.Value;
					}
					it2 = itNotes.Current.Select("Genetics");
					if (it2.MoveNext()) {
						GeneticsNotes = it2.Current.Value;
					}
				}

				// it3 and j are shared scratch variables, reused by the Catastrophes,
				// state-variable and per-population catastrophe loops below.
				XPath.XPathNodeIterator itSettings = it.Current.Select("Settings");
				XPath.XPathNodeIterator it3;
				int j;
				if (itSettings.MoveNext()) {
					it2 = itSettings.Current.Select("Name");
					if (it2.MoveNext()) {
						this.name = it2.Current.Value;
					}
					//	scene stuff
					it2 = itSettings.Current.Select("ST");
					// Convert.ToBoolean accepts only "True" or "False", ignoring case. Any other
					// text throws and ends the read with false.
					if (it2.MoveNext()) {
						ST = Convert.ToBoolean(it2.Current.Value);
					}

					it2 = itSettings.Current.Select("nRuns");
					if (it2.MoveNext()) {
						nRuns = Convert.ToInt32(it2.Current.Value);
					}

					it2 = itSettings.Current.Select("nYears");
					if (it2.MoveNext()) {
						nYears = Convert.ToInt32(it2.Current.Value);
					}

					it2 = itSettings.Current.Select("YrDays");
					if (it2.MoveNext()) {
						YrDays = Convert.ToInt32(it2.Current.Value);
					}

					it2 = itSettings.Current.Select("ExtDefFunc");
					if (it2.MoveNext()) {
						ExtDefFunc = Convert.ToBoolean(it2.Current.Value);
					}

					it2 = itSettings.Current.Select("ExtDefN");
					if (it2.MoveNext()) {
						ExtDefN = it2.Current.Value;
					}
					// transformExtDef runs right after ExtDefFunc and ExtDefN are read. A false
					// result aborts the whole read, skipping populations, steps and everything
					// later.
					if (!transformExtDef()) {
						return (false);
					}

					//	first add the right number of pops.
					it2 = itSettings.Current.Select("nPops");
					// nPops must be known before the population list is grown below, and before
					// the Dispersal section is read.
					if (it2.MoveNext()) {
						nPops = Convert.ToInt32(it2.Current.Value);
					}

					it2 = itSettings.Current.Select("PopBase");
					if (it2.MoveNext()) {
						popbase = Convert.ToBoolean(it2.Current.Value);
					}

					// The list is only grown, never shrunk. Example: pops.Count = 2 and nPops = 4
					// add "Population3" at index 2 and "Population4" at index 3. If pops already
					// holds 5 entries, the extras stay.
					for (int i = pops.Count + 1; i <= nPops; i++) {
						string s = "Population" + i.ToString();
						Population p = new Population(this, i - 1, s);
						pops.Add(p);
					}
					// Only the first nPops populations are told the new count. Entries past nPops
					// keep their old value.
					for (int i = 0; i < nPops; i++) {
						pops[i].nPops = nPops;
					}

					it2 = itSettings.Current.Select("ExcludeLastPop");
					if (it2.MoveNext()) {
						excludeLastPop = Convert.ToBoolean(it2.Current.Value);
					}
					it2 = itSettings.Current.Select("vMacroFile");
					if (it2.MoveNext()) {
						macroFile = it2.Current.Value;
					}
					it2 = itSettings.Current.Select("Rfile");
					if (it2.MoveNext()) {
						Rfile = it2.Current.Value;
					}
					it2 = itSettings.Current.Select("AnimListFlag");
					if (it2.MoveNext()) {
						animListFlag = Convert.ToInt32(it2.Current.Value);
					}
					it2 = itSettings.Current.Select("fullAnimList");
					if (it2.MoveNext()) {
						fullAnimList = Convert.ToInt32(it2.Current.Value);
					}
					it2 = itSettings.Current.Select("censusRuns");
					if (it2.MoveNext()) { 
						censusRuns = Convert.ToInt32(it2.Current.Value);
					}
					it2 = itSettings.Current.Select("outHFlag");
					if (it2.MoveNext()) { 
						outHFlag = Convert.ToBoolean(it2.Current.Value);
					}
					// outNFlag is forced on whatever the file says, because no element is read for
					// it.
					outNFlag = true;
					it2 = itSettings.Current.Select("outGSvars");
					if (it2.MoveNext()) { 
						outGSvars = Convert.ToInt32(it2.Current.Value);
					}
					it2 = itSettings.Current.Select("outPSvars");
					if (it2.MoveNext()) {
						outPSvars = Convert.ToInt32(it2.Current.Value);
					}
					it2 = itSettings.Current.Select("GDinclude");
					if (it2.MoveNext()) {
						includeExtinctGDTallies = Convert.ToBoolean(it2.Current.Value);
					}
					it2 = itSettings.Current.Select("PSinclude");
					if (it2.MoveNext()) { 
						includeExtinctPSTallies = Convert.ToBoolean(it2.Current.Value);
					}
					it2 = itSettings.Current.Select("delayMort0");
					if (it2.MoveNext()) {
						delayMort0 = Convert.ToBoolean(it2.Current.Value);
					}
					it2 = itSettings.Current.Select("MKsubset");
					if (it2.MoveNext()) {
						MKsubset = Convert.ToInt32(it2.Current.Value);
					}
					it2 = itSettings.Current.Select("breedPriority");
					if (it2.MoveNext()) {
						breedPriority = Convert.ToInt32(it2.Current.Value);
					}
					it2 = itSettings.Current.Select("HoldingPen");
					if (it2.MoveNext()) {
						HoldingPen = Convert.ToInt32(it2.Current.Value);
					}
					it2 = itSettings.Current.Select("TranslocateRandom");
					if (it2.MoveNext()) {
						translocateRandomSequence = Convert.ToBoolean(it2.Current.Value);
					}
					it2 = itSettings.Current.Select("dynamicISupdate");
					if (it2.MoveNext()) {
						dynamicISupdate = Convert.ToBoolean(it2.Current.Value);
					}
					it2 = itSettings.Current.Select("UndocumentedOptions");
					if (it2.MoveNext()) {
						undocOptionsString = it2.Current.Value;
					}
				}

				XPath.XPathNodeIterator itSteps = it.Current.Select("ModelSteps");
				if (itSteps.MoveNext()) {
					// The step list is cleared only when a ModelSteps element exists. Each Step's
					// text is then added through addStep in document order.
					steps.Clear();
					it2 = itSteps.Current.Select("Step");
					while (it2.MoveNext()) {
						addStep(it2.Current.Value);
					}
				}

				XPath.XPathNodeIterator itSpecies = it.Current.Select("SpeciesDescription");
				if (itSpecies.MoveNext()) {
					it2 = itSpecies.Current.Select("InbrDepr");
					if (it2.MoveNext()) {
						InbrDepr = Convert.ToBoolean(it2.Current.Value);
					}
					it2 = itSpecies.Current.Select("LethalEquiv");
					if (it2.MoveNext()) {
						lethalEquiv = translateThing(it2.Current.Value);
					}
					it2 = itSpecies.Current.Select("PercentLethals");
					if (it2.MoveNext()) {
						lethals = translateThing(it2.Current.Value);
					}

					it2 = itSpecies.Current.Select("EVconcordance");
					if (it2.MoveNext()) {
						// The boolean EVconcordance maps to 1.0 or 0.0. An EVldcorrelation
						// element, read next, overrides it whenever both are present.
						if (Convert.ToBoolean(it2.Current.Value)) {
							EVldcorrfunc = translateObject(1.0);
						} else {
							EVldcorrfunc = translateObject(0.0);
						}
					}
					it2 = itSpecies.Current.Select("EVldcorrelation");
					if (it2.MoveNext()) {
						EVldcorrfunc = translateObject(it2.Current.Value);
					}
					it2 = itSpecies.Current.Select("EVcorrelation");
					if (it2.MoveNext()) {
						evpopcorrfunc = translateObject(it2.Current.Value);
					}
					// usingBeta is reset before reading, so a file without useBetaEV yields false
					// rather than the previous value.
					usingBeta = false;
					it2 = itSpecies.Current.Select("useBetaEV");
					if (it2.MoveNext()) { 
						usingBeta = Convert.ToBoolean(it2.Current.Value);
					}
					it2 = itSpecies.Current.Select("Catastrophes");
					if (it2.MoveNext()) {
						// ncats comes from the nCats attribute, and per-population catastrophe
						// lists are later padded to it. catlabels is grown as needed and filled by
						// position j. Labels past the number read keep their old text.
						ncats = Convert.ToInt32(it2.Current.GetAttribute("nCats", ""));
						it3 = it2.Current.Select("CatLabel");
						j = 0;
						while (it3.MoveNext()) {
							if (catlabels.Count <= j) {
								catlabels.Add("");
							}
							catlabels[j++] = it3.Current.Value;
						}
					}
				}

				XPath.XPathNodeIterator itState = it.Current.Select("StateVariables");
				if (itState.MoveNext()) {
					it2 = itState.Current.Select("GlobalStateVariables");
					if (it2.MoveNext()) {
						gstates = Convert.ToInt32(it2.Current.GetAttribute("GSvars", ""));
						it3 = it2.Current.Select("GSVar");
						while (it3.MoveNext()) {
							// The var attribute is 1-based. Example: gsfuncs.Count = 1 and var = 3
							// append two statevar objects, each constructed with 3. Index 2 is
							// then updated.
							int n = Convert.ToInt32(it3.Current.GetAttribute("var", ""));
							while (gsfuncs.Count < n) {
								statevar sv = new statevar(this, n);
								gsfuncs.Add(sv);
							}
							statevar s = gsfuncs[n - 1];
							// it2 is reused for the child lookups. Only the GSVar loop iterator
							// it3 drives the loop, so this does not disturb iteration.
							it2 = it3.Current.Select("Label");
							if (it2.MoveNext()) {
								s.Label = it2.Current.Value;
							}
							it2 = it3.Current.Select("InitState");
							if (it2.MoveNext()) {
								s.InitState = translateObject(it2.Current.Value);
							}
							it2 = it3.Current.Select("TransState");
							if (it2.MoveNext()) {
								s.TransState = translateObject(it2.Current.Value);
							}
						}
					}

					it2 = itState.Current.Select("PopulationStateVariables");
					if (it2.MoveNext()) {
						// Only the population state-variable count is read here. The variables
						// themselves are read per population inside PopulationRates.
						pstates = Convert.ToInt32(it2.Current.GetAttribute("PSvars", ""));
					}

					it2 = itState.Current.Select("IndividualStateVariables");
					if (it2.MoveNext()) {
						istates = Convert.ToInt32(it2.Current.GetAttribute("ISvars", ""));
						it3 = it2.Current.Select("ISVar");
						while (it3.MoveNext()) {
							int n = Convert.ToInt32(it3.Current.GetAttribute("var", ""));
							// The same 1-based padding as the global variables, applied to
							// isfuncs. Individual variables also carry a BirthState formula.
							while (isfuncs.Count < n) {
								statevar sv = new statevar(this, n);
								isfuncs.Add(sv);
							}
							statevar s = isfuncs[n - 1];
							it2 = it3.Current.Select("Label");
							if (it2.MoveNext()) {
								s.Label = it2.Current.Value;
							}
							it2 = it3.Current.Select("InitState");
							if (it2.MoveNext()) {
								s.InitState = translateObject(it2.Current.Value);
							}
							it2 = it3.Current.Select("BirthState");
							if (it2.MoveNext()) {
								s.BirthState = translateObject(it2.Current.Value);
							}
							it2 = it3.Current.Select("TransState");
							if (it2.MoveNext()) {
								s.TransState = translateObject(it2.Current.Value);
							}
						}
					}
				}

				XPath.XPathNodeIterator itDefaultVars = it.Current.Select("DefaultVarValues");
				if (itDefaultVars.MoveNext()) {
					it2 = itDefaultVars.Current.Select("DefVarValue");
					while (it2.MoveNext()) {
						string s = it2.Current.GetAttribute("Variable", "");
						double x = Convert.ToDouble(it2.Current.GetAttribute("Value", ""));
						defaultVars.Add(s);
						defaultVals.Add(x);
					}
				}

				// Dispersal settings are read only for more than one population. With nPops of 0
				// or 1 the whole Dispersal element is ignored and its fields keep their values.
				if (this.nPops > 1) {
					XPath.XPathNodeIterator itDisp = it.Current.Select("Dispersal");
					if (itDisp.MoveNext()) {
						it2 = itDisp.Current.Select("LowerDispersalAge");
						if (it2.MoveNext()) {
							lmage = Convert.ToInt32(it2.Current.Value);
						}
						it2 = itDisp.Current.Select("UpperDispersalAge");
						if (it2.MoveNext()) {
							umage = Convert.ToInt32(it2.Current.Value);
						}
						it2 = itDisp.Current.Select("FemaleDispersal");
						if (it2.MoveNext()) {
							fdisp = Convert.ToBoolean(it2.Current.Value);
						}
						it2 = itDisp.Current.Select("MaleDispersal");
						if (it2.MoveNext()) {
							mdisp = Convert.ToBoolean(it2.Current.Value);
						}
						// msex is derived from the two flags. Both true gives Both, female only
						// gives Female, male only gives Male, and neither gives Neither. Example:
						// fdisp = true and mdisp = false give Sex.Female.
						msex = Sex.Both;
						if (fdisp && !mdisp) {
							msex = Sex.Female;
						}
						if (!fdisp && mdisp) {
							msex = Sex.Male;
						}
						if (!fdisp && !mdisp) {
							msex = Sex.Neither;
						}
						it2 = itDisp.Current.Select("DispersalSurvival");
						if (it2.MoveNext()) {
							msurvfunc = translateObject(it2.Current.Value);
						}
						it2 = itDisp.Current.Select("DisperseSaturated");
						if (it2.MoveNext()) {
							disperseSaturated = Convert.ToBoolean(it2.Current.Value);
						}
						it2 = itDisp.Current.Select("DisperseN");
						if (it2.MoveNext()) {
							disperseN = Convert.ToBoolean(it2.Current.Value);
						}

						it2 = itDisp.Current.Select("DispersalModifier");
						if (it2.MoveNext()) {
							dispersalModifier = it2.Current.Value.Trim();
							// A trimmed value of "Empty", "", "=D" or "=D*1" is stored as a null
							// emfunc. Any other text is passed to translateObject.
							if (dispersalModifier == "Empty" || dispersalModifier == "" || dispersalModifier == "=D" || dispersalModifier == @"=D*1") {
								emfunc = null;
							} else {
								emfunc = translateObject(dispersalModifier);
							}
						}

						XPath.XPathNodeIterator itDispRates = itDisp.Current.Select("DispersalRates");
						if (itDispRates.MoveNext()) {
							// The matrix is reallocated only when it is missing or smaller than
							// nPops. Every cell then starts as the string "0", while an existing
							// large-enough matrix keeps its old cells.
							if (disperse == null || disperse.GetLength(0) < nPops) {
								disperse = new object[nPops, nPops];
								for (int i = 0; i < nPops; i++) {
									for (int j1 = 0; j1 < nPops; j1++) {
										disperse[i, j1] = "0";
									}
								}
							}
							it2 = itDispRates.Current.Select("DispRate");
							while (it2.MoveNext()) {
								int source = Convert.ToInt32(it2.Current.GetAttribute("source", ""));
								int dest = Convert.ToInt32(it2.Current.GetAttribute("dest", ""));
								// source and dest are 1-based. Example: source = 2 and dest = 1
								// write cell [1, 0]. Values outside 1..nPops throw and end the
								// read with false.
								disperse[source - 1, dest - 1] = it2.Current.Value;
							}
							// Every cell is passed through translateObject after all rates are
							// read, including the "0" cells that no DispRate element set.
							for (int i = 0; i < nPops; i++) {
								for (int j2 = 0; j2 < nPops; j2++) {
									disperse[i, j2] = translateObject(disperse[i, j2]);
								}
							}
						}
					}
				}

				XPath.XPathNodeIterator itReproSys = it.Current.Select("ReproductiveSystem");
				if (itReproSys.MoveNext()) {
					it2 = itReproSys.Current.Select("Monogamy");
					if (it2.MoveNext()) {
						// Each mating flag set true clears the other four, so if several are true
						// the one read last wins.
						Monogamy = Convert.ToBoolean(it2.Current.Value);
						if (Monogamy == true) {
							Polygamy = LTMonogamy = LTPolygamy = Hermaphroditic = false;
						}
					}
					it2 = itReproSys.Current.Select("Polygamy");
					if (it2.MoveNext()) {
						Polygamy = Convert.ToBoolean(it2.Current.Value);
						if (Polygamy == true) {
							Monogamy = LTMonogamy = LTPolygamy = Hermaphroditic = false;
						}
					}
					it2 = itReproSys.Current.Select("LTMonogamy");
					if (it2.MoveNext()) {
						LTMonogamy = Convert.ToBoolean(it2.Current.Value);
						if (LTMonogamy == true) {
							Monogamy = Polygamy = LTPolygamy = Hermaphroditic = false;
						}
					}
					it2 = itReproSys.Current.Select("LTPolygamy");
					if (it2.MoveNext()) {
						LTPolygamy = Convert.ToBoolean(it2.Current.Value);
						if (LTPolygamy == true) {
							Monogamy = LTMonogamy = Polygamy = Hermaphroditic = false;
						}
					}
					it2 = itReproSys.Current.Select("Hermaphroditic");
					if (it2.MoveNext()) {
						Hermaphroditic = Convert.ToBoolean(it2.Current.Value);
						if (Hermaphroditic == true) {
							Monogamy = LTMonogamy = Polygamy = LTPolygamy = false;
						}
					}
					// With no flag true (all absent or all false), Polygamy is used as the
					// default.
					if (!Monogamy && !Polygamy && !LTMonogamy && !LTPolygamy && !Hermaphroditic) {
						Polygamy = true;
					}
					it2 = itReproSys.Current.Select("FemaleBreedingAge");
					if (it2.MoveNext()) {
						fba = Convert.ToInt32(it2.Current.Value);
					}
					it2 = itReproSys.Current.Select("MaleBreedingAge");
					if (it2.MoveNext()) {
						mba = Convert.ToInt32(it2.Current.Value);
					}
					// The flags are exclusive by now, so exactly one branch applies.
					// Hermaphroditic also sets mba to -1, so the male-age padding loops further
					// down add nothing.
					if (Monogamy) {
						mp = MateSystem.Monogamy;
					} else if (Polygamy) {
						mp = MateSystem.Polygamy;
					} else if (Hermaphroditic) {
						mp = MateSystem.Hermaphroditic;
						mba = -1;
					} else if (LTMonogamy) {
						mp = MateSystem.LTMonogamy;
					} else if (LTPolygamy) {
						mp = MateSystem.LTPolygamy;
					}
					it2 = itReproSys.Current.Select("FemaleLastBreedingAge");
					if (it2.MoveNext()) {
						fmaxba = Convert.ToInt32(it2.Current.Value);
					}
					it2 = itReproSys.Current.Select("MaleLastBreedingAge");
					if (it2.MoveNext()) {
						mmaxba = Convert.ToInt32(it2.Current.Value);
					}
					it2 = itReproSys.Current.Select("MaximumAge");
					if (it2.MoveNext()) { 
						maxage = Convert.ToInt32(it2.Current.Value);
					}
					it2 = itReproSys.Current.Select("maxBroods");
					if (it2.MoveNext()) { 
						maxBroods = Convert.ToInt32(it2.Current.Value);
					}
					it2 = itReproSys.Current.Select("maxBroodSize");
					if (it2.MoveNext()) {
						maxLitSize = Convert.ToInt32(it2.Current.Value);
					}
					it2 = itReproSys.Current.Select("UseNormal");
					if (it2.MoveNext()) {
						// UseNormal and UseFullDistr are kept as opposites. If both elements
						// exist, UseFullDistr is read last and decides both.
						useNormal = Convert.ToBoolean(it2.Current.Value);
						useFullDistr = !useNormal;
					}
					it2 = itReproSys.Current.Select("UseFullDistr");
					if (it2.MoveNext()) {
						useFullDistr = Convert.ToBoolean(it2.Current.Value);
						useNormal = !useFullDistr;
					}
					it2 = itReproSys.Current.Select("SexRatio");
					if (it2.MoveNext()) {
						sexratio = translateObject(it2.Current.Value);
					}
					it2 = itReproSys.Current.Select("DepOffspring");
					if (it2.MoveNext()) {
						DepKids = Convert.ToInt32(it2.Current.Value);
					}
				}

				XPath.XPathNodeIterator itSAD = it.Current.Select("StableAgeDistribution");
				if (itSAD.MoveNext()) {
					string s = itSAD.Current.Value;
					// Only "Stable", "Specified" and "Proportional" are recognised. Any other text
					// falls back to Stable. PropAgeDistrib later picks which initial-age lists
					// each population fills.
					if (s == "Stable") {
						SAD = true;
						SpecifiedAgeDistrib = PropAgeDistrib = false;
					} else if (s == "Specified") {
						SpecifiedAgeDistrib = true;
						SAD = PropAgeDistrib = false;
					} else if (s == "Proportional") {
						PropAgeDistrib = true;
						SpecifiedAgeDistrib = SAD = false;
					} else {
						SAD = true;
						SpecifiedAgeDistrib = PropAgeDistrib = false;

					}
				}

				XPath.XPathNodeIterator itTrans = it.Current.Select("TranslocateOption/Translocate");
				if (itTrans.MoveNext()) {
					translocateFlag = Convert.ToBoolean(itTrans.Current.Value);
				}
				XPath.XPathNodeIterator itTransSurv = it.Current.Select("TranslocateOption/TranslocationSurvival");
				if (itTransSurv.MoveNext()) {
					translocateSurv = translateObject(itTransSurv.Current.Value);
				}
				// Relative survival is the only translocation setting with a default: an absent
				// element sets 100.0, while the other options keep their previous values.
				XPath.XPathNodeIterator itTransRelSurv = it.Current.Select("TranslocateOption/TranslocationRelSurvival");
				if (itTransRelSurv.MoveNext()) {
					translocateRelSurv = translateObject(itTransRelSurv.Current.Value);
				} else {
					translocateRelSurv = 100.0;
				}
				XPath.XPathNodeIterator itTransCrit = it.Current.Select("TranslocateOption/TranslocationCriteria");
				if (itTransCrit.MoveNext()) {
					translocateCriteria = translateObject(itTransCrit.Current.Value);
				}
				XPath.XPathNodeIterator itTransIf = it.Current.Select("TranslocateOption/TranslocationIf");
				if (itTransIf.MoveNext()) {
					translocateIf = translateObject(itTransIf.Current.Value);
				}

				XPath.XPathNodeIterator itISharvest = it.Current.Select("TranslocateOption/ISHarvest");
				if (itISharvest.MoveNext()) {
					ISHarvest = Convert.ToInt32(itISharvest.Current.Value);
				}

				XPath.XPathNodeIterator itGenetics = it.Current.Select("GeneticManagement");
				if (itGenetics.MoveNext()) {
					it2 = itGenetics.Current.Select("ImportStudbook");
					if (it2.MoveNext()) { 
						useStudbook = Convert.ToBoolean(it2.Current.Value);
					}
					it2 = itGenetics.Current.Select("StudbookFile");
					if (it2.MoveNext()) { 
						studfile = it2.Current.Value;
					}
					it2 = itGenetics.Current.Select("StudbookAppend");
					if (it2.MoveNext()) { 
						studbookAppend = Convert.ToBoolean(it2.Current.Value);
					}
					it2 = itGenetics.Current.Select("NeutralLoci");
					if (it2.MoveNext()) {
						nnloci = Convert.ToInt32(it2.Current.Value);
						// A value below 1, including 0 or a negative number, is clamped to 1.
						if (nnloci < 1) {
							nnloci = 1;
						}
					}
					it2 = itGenetics.Current.Select("Tally1Locus");
					if (it2.MoveNext()) { 
						tally1locus = Convert.ToBoolean(it2.Current.Value);
						// The three tally choices are exclusive, with the last true one read
						// winning. If none end up true, tally1locus is set as the default.
						if (tally1locus) {
							tallyAllLoci = tallyOtherLoci = false;
						}
					}
					it2 = itGenetics.Current.Select("TallyOtherLoci");
					if (it2.MoveNext()) {
						tallyOtherLoci = Convert.ToBoolean(it2.Current.Value);
						if (tallyOtherLoci) {
							tallyAllLoci = tally1locus = false;
						}
					}
					it2 = itGenetics.Current.Select("TallyAllLoci");
					if (it2.MoveNext()) { 
						tallyAllLoci = Convert.ToBoolean(it2.Current.Value);
						if (tallyAllLoci) {
							tally1locus = tallyOtherLoci = false;
						}
					}
					if (!tallyAllLoci && !tallyOtherLoci && !tally1locus) {
						tally1locus = true;
					}

					it2 = itGenetics.Current.Select("ImportAlleleFreqsFile");
					if (it2.MoveNext()) { 
						readFreqFile = Convert.ToBoolean(it2.Current.Value);
					}
					it2 = itGenetics.Current.Select("AlleleFreqsFile");
					if (it2.MoveNext()) { 
						afreqfile = it2.Current.Value;
					}
					it2 = itGenetics.Current.Select("Freq2Kinships");
					if (it2.MoveNext()) {
						Freq2Kinships = Convert.ToBoolean(it2.Current.Value);
					}
					it2 = itGenetics.Current.Select("MateTriesIS");
					if (it2.MoveNext()) {
						matetriesIS = Convert.ToInt32(it2.Current.Value);
					}
					it2 = itGenetics.Current.Select("OutputGenePop");
					if (it2.MoveNext()) {
						outGenePop = Convert.ToBoolean(it2.Current.Value);
					}
					it2 = itGenetics.Current.Select("OutputAlleleFreqFile");
					if (it2.MoveNext()) {
						outAlleleFreqs = Convert.ToBoolean(it2.Current.Value);
					}
					it2 = itGenetics.Current.Select("mkGD");
					if (it2.MoveNext()) {
						mkGDflag = Convert.ToBoolean(it2.Current.Value);
					}
					it2 = itGenetics.Current.Select("mkGDist");
					if (it2.MoveNext()) {
						mkdistflag = Convert.ToBoolean(it2.Current.Value);
					}
					it2 = itGenetics.Current.Select("MutationLoci");
					if (it2.MoveNext()) {
						MutationLoci = Convert.ToInt32(it2.Current.Value);
					}
					it2 = itGenetics.Current.Select("MutationRate");
					if (it2.MoveNext()) {
						MutationRate = translateObject(it2.Current.Value);
					}
				}

				XPath.XPathNodeIterator itPopRates = it.Current.Select("PopulationRates");
				if (itPopRates.MoveNext()) {
					XPath.XPathNodeIterator itPop = itPopRates.Current.Select("Population");
					while (itPop.MoveNext()) {
						// The pop attribute is 1-based. If it exceeds the list size, populations
						// are appended up to it, named "Population" plus their number, even beyond
						// nPops.
						int pnum = Convert.ToInt32(itPop.Current.GetAttribute("pop", ""));
						while (pnum > pops.Count) {
							pops.Add(new Population(this, pnum - 1, "Population" + pnum.ToString()));
						}
						Population p = pops[pnum - 1];
						it2 = itPop.Current.Select("Label");
						if (it2.MoveNext()) {
							p.name = it2.Current.Value;
						}
						XPath.XPathNodeIterator it1 = itPop.Current.Select("PopStateVariables");
						if (it1.MoveNext()) {
							XPath.XPathNodeIterator it1a = it1.Current.Select("PSVar");
							int n;
							statevar sv;
							while (it1a.MoveNext()) {
								n = Convert.ToInt32(it1a.Current.GetAttribute("var", ""));
								// Per-population state variables use the same 1-based padding as
								// the global ones, but into this population's psfuncs.
								while (p.psfuncs.Count < n) {
									sv = new statevar(this, n);
									p.psfuncs.Add(sv);
								}
								sv = p.psfuncs[n - 1];
								it2 = it1a.Current.Select("Label");
								if (it2.MoveNext()) {
									sv.Label = it2.Current.Value;
								}
								it2 = it1a.Current.Select("InitState");
								if (it2.MoveNext()) {
									sv.InitState = translateObject(it2.Current.Value);
								}
								it2 = it1a.Current.Select("TransState");
								if (it2.MoveNext()) {
									sv.TransState = translateObject(it2.Current.Value);
								}
							}
						}
						XPath.XPathNodeIterator itDD = itPop.Current.Select("DensityDependence");
						if (itDD.MoveNext()) {
							it2 = itDD.Current.Select("DDRepro");
							if (it2.MoveNext()) {
								p.DDRepro = Convert.ToBoolean(it2.Current.Value);
							}
							it2 = itDD.Current.Select("DDP0");
							if (it2.MoveNext()) {
								p.DDP0 = it2.Current.Value;
							}
							it2 = itDD.Current.Select("DDPK");
							if (it2.MoveNext()) {
								p.DDPK = it2.Current.Value;
							}
							it2 = itDD.Current.Select("DDAllee");
							if (it2.MoveNext()) {
								p.DDAllee = it2.Current.Value;
							}
							it2 = itDD.Current.Select("DDSlope");
							if (it2.MoveNext()) {
								p.DDSlope = it2.Current.Value;
							}
						}
						// When density-dependent breeding is on, reprofun is built from the four
						// DD parts through makeDDfunc. A PercentBreed element, read next, replaces
						// it, so PercentBreed wins when both exist.
						if (p.DDRepro) {
							p.reprofun = translateObject(makeDDfunc(p.DDP0, p.DDPK, p.DDAllee, p.DDSlope));
						}
						XPath.XPathNodeIterator itRepro = itPop.Current.Select("ReproductiveRates");
						if (itRepro.MoveNext()) {
							it2 = itRepro.Current.Select("PercentBreed");
							if (it2.MoveNext()) {
								p.reprofun = translateObject(it2.Current.Value);
							}
							it2 = itRepro.Current.Select("EVBreed");
							if (it2.MoveNext()) {
								p.reprovarfun = translateObject(it2.Current.Value);
							}
							it2 = itRepro.Current.Select("Brood");
							int n;
							while (it2.MoveNext()) {
								// Brood counts are indexed directly by n. Example: n = 3 with an
								// empty list adds four zeros, then sets index 3.
								n = Convert.ToInt32(it2.Current.GetAttribute("n", ""));
								while (n >= p.broods.Count) {
									p.broods.Add(0.0);
								}
								p.broods[n] = translateObject(it2.Current.Value);
							}
							it2 = itRepro.Current.Select("BroodMean");
							if (it2.MoveNext()) {
								p.litmeanfun = translateObject(it2.Current.Value);
							}
							it2 = itRepro.Current.Select("BroodSD");
							if (it2.MoveNext()) {
								p.litsdfun = translateObject(it2.Current.Value);
							}
							it2 = itRepro.Current.Select("BroodSize");
							while (it2.MoveNext()) {
								// litsz is first padded to maxLitSize + 1 entries, then further if
								// a size attribute is larger. Example: maxLitSize = 4 gives
								// indexes 0..4.
								while (maxLitSize >= p.litsz.Count) {
									p.litsz.Add(0.0);
								}
								n = Convert.ToInt32(it2.Current.GetAttribute("size", ""));
								while (n >= p.litsz.Count) {
									p.litsz.Add(0.0);
								}
								p.litsz[n] = translateObject(it2.Current.Value);
							}
						}
						// The female lists are padded to fba + 1 entries and the male lists to mba
						// + 1 before ages are used as indexes. Every age attribute below must fit
						// those lengths, or the read fails.
						while (p.dffun.Count <= fba) {
							p.dffun.Add(0.0);
						}
						while (p.dfvarfun.Count <= fba) {
							p.dfvarfun.Add(0.0);
						}
						while (p.dmfun.Count <= mba) {
							p.dmfun.Add(0.0);
						}
						while (p.dmvarfun.Count <= mba) {
							p.dmvarfun.Add(0.0);
						}
						XPath.XPathNodeIterator itMort = itPop.Current.Select("MortalityRates");
						if (itMort.MoveNext()) {
							it2 = itMort.Current.Select("FemaleMort");
							while (it2.MoveNext()) {
								int n = Convert.ToInt32(it2.Current.GetAttribute("age", ""));
								p.dffun[n] = translateObject(it2.Current.Value);
							}
							it2 = itMort.Current.Select("EVFemaleMort");
							while (it2.MoveNext()) {
								int n = Convert.ToInt32(it2.Current.GetAttribute("age", ""));
								p.dfvarfun[n] = translateObject(it2.Current.Value);
							}
							it2 = itMort.Current.Select("MaleMort");
							while (it2.MoveNext()) {
								int n = Convert.ToInt32(it2.Current.GetAttribute("age", ""));
								p.dmfun[n] = translateObject(it2.Current.Value);
							}
							it2 = itMort.Current.Select("EVMaleMort");
							while (it2.MoveNext()) {
								int n = Convert.ToInt32(it2.Current.GetAttribute("age", ""));
								p.dmvarfun[n] = translateObject(it2.Current.Value);
							}
						}
						// Catastrophe lists are padded only when ncats, read in the species
						// section, is positive. Otherwise this population's catastrophe elements
						// are skipped.
						if (ncats > 0) {
							while (p.cats.Count < ncats) {
								p.cats.Add(new catastrophe());
							}
							it2 = itPop.Current.Select("Catastrophes/Catastrophe");
							while (it2.MoveNext()) {
								int ct = Convert.ToInt32(it2.Current.GetAttribute("cat", ""));
								catastrophe cv;
								// The cat attribute is 1-based. The label goes into the shared
								// catlabels list, so the population read last sets it.
								cv = p.cats[ct - 1];
								it3 = it2.Current.Select("Label");
								if (it3.MoveNext()) {
									catlabels[ct - 1] = it3.Current.Value;
								}
								it3 = it2.Current.Select("GlobalLocal");
								if (it3.MoveNext()) {
									// Only the exact text "Local" marks the catastrophe local. Any
									// other value, including different case, makes it global.
									cv.local = (it3.Current.Value == "Local");
								}
								it3 = it2.Current.Select("Frequency");
								if (it3.MoveNext()) {
									cv.cfreqfunc = translateObject(it3.Current.Value);
								}
								it3 = it2.Current.Select("SeverityRepro");
								if (it3.MoveNext()) {
									cv.lcsfunc = translateObject(it3.Current.Value);
								}
								it3 = it2.Current.Select("SeverityMort");
								if (it3.MoveNext()) {
									cv.dcsfunc = translateObject(it3.Current.Value);
								}
							}
						}
						XPath.XPathNodeIterator itMono = itPop.Current.Select("Monopolization");
						if (itMono.MoveNext()) {
							it2 = itMono.Current.Select("PercentMales");
							if (it2.MoveNext()) {
								p.polygfun = translateObject(it2.Current.Value);
							}
							it2 = itMono.Current.Select("PercentClonal");
							if (it2.MoveNext()) {
								p.clonal = translateObject(it2.Current.Value);
							}
						}

						XPath.XPathNodeIterator itIPS = itPop.Current.Select("InitialPopulationSize");
						if (itIPS.MoveNext()) {
							// Proportional distributions fill the double lists pf0 and pm0.
							// Otherwise the integer counts f0 and m0 are filled. Either pair is
							// padded to maxage + 1 entries first.
							if (PropAgeDistrib) {
								while (p.pf0.Count <= maxage) {
									p.pf0.Add(0.0);
								}
								while (p.pm0.Count <= maxage) {
									p.pm0.Add(0.0);
								}
							} else {
								while (p.f0.Count <= maxage) {
									p.f0.Add(0);
								}
								while (p.m0.Count <= maxage) {
									p.m0.Add(0);
								}
							}
							it2 = itIPS.Current.Select("InitialN");
							if (it2.MoveNext()) {
								p.N0func = translateObject(it2.Current.Value);
							}
							it2 = itIPS.Current.Select("FemalesAge");
							while (it2.MoveNext()) {
								//	age is 0 base here so no need for - 1 on age
								int n = Convert.ToInt32(it2.Current.GetAttribute("age", ""));
								if (PropAgeDistrib) {
									p.pf0[n] = Convert.ToDouble(it2.Current.Value);
								} else {
									p.f0[n] = Convert.ToInt32(it2.Current.Value);
								}
							}
							it2 = itIPS.Current.Select("MalesAge");
							while (it2.MoveNext()) {
								int n = Convert.ToInt32(it2.Current.GetAttribute("age", ""));
								if (PropAgeDistrib) {
									p.pm0[n] = Convert.ToDouble(it2.Current.Value);
								} else {
									p.m0[n] = Convert.ToInt32(it2.Current.Value);
								}
							}
						}

						XPath.XPathNodeIterator itK = itPop.Current.Select("CarryingCapacity");
						if (itK.MoveNext()) {
							it2 = itK.Current.Select("K");
							if (it2.MoveNext()) {
								// The K text is stored raw and trimmed, because it may be combined
								// with Kyears and Kchange below before translation.
								p.Kbase = it2.Current.Value.Trim();
							}
							it2 = itK.Current.Select("EVK");
							if (it2.MoveNext()) {
								p.kvarfun = translateObject(it2.Current.Value);
							}
							it2 = itK.Current.Select("Ktrend");
							if (it2.MoveNext()) {
								p.KChange = Convert.ToBoolean(it2.Current.Value);
							}
							it2 = itK.Current.Select("Kyears");
							if (it2.MoveNext()) {
								p.dKY = it2.Current.Value.Trim();
							}
							it2 = itK.Current.Select("Kchange");
							if (it2.MoveNext()) {
								p.dK = it2.Current.Value.Trim();
							}
							// Kadults, KNfunc, KPriority, AllowK and KAllow are scenario-wide
							// fields read inside each population. The population read last sets
							// them.
							it2 = itK.Current.Select("Kcriteria");
							if (it2.MoveNext()) {
								Kadults = Convert.ToBoolean(it2.Current.Value);
							}
							it2 = itK.Current.Select("Ktest");
							if (it2.MoveNext()) {
								KNfunc = translateObject(it2.Current.Value);
							}
							it2 = itK.Current.Select("Kpriority");
							if (it2.MoveNext()) {
								KPriority = Convert.ToInt32(it2.Current.Value);
							}
							it2 = itK.Current.Select("AllowK");
							if (it2.MoveNext()) {
								AllowK = Convert.ToBoolean(it2.Current.Value);
							}
							it2 = itK.Current.Select("KAllow");
							if (it2.MoveNext()) {
								KAllow = translateObject(it2.Current.Value);
							}
							if (p.KChange) {
								// The trend formula strips leading and trailing '=' from each part
								// and scales K linearly up to dKY years. Example: Kbase "=500",
								// dKY "10" and dK "2" give "=(500)*(1+(MIN((Y-1);10)*(2)/100))".
								string s = @"=(" + p.Kbase.Trim(new char[1] { '=' }) + @")*(1+(MIN((Y-1);" + p.dKY.Trim(new char[1] { '=' }) + @")*(" + p.dK.Trim(new char[1] { '=' }) + @")/100))";
								p.kfun = translateObject(s);
							} else {
								p.kfun = translateObject(p.Kbase);
							}
						}

						XPath.XPathNodeIterator itHarvest = itPop.Current.Select("Harvest");
						if (itHarvest.MoveNext()) {
							it2 = itHarvest.Current.Select("Harvest");
							if (it2.MoveNext()) { 
								p.harvest = Convert.ToBoolean(it2.Current.Value);
							}
							it2 = itHarvest.Current.Select("StartYear");
							if (it2.MoveNext()) { 
								p.harvStart = Convert.ToInt32(it2.Current.Value);
							}
							it2 = itHarvest.Current.Select("EndYear");
							if (it2.MoveNext()) { 
								p.harvEnd = Convert.ToInt32(it2.Current.Value);
							}
							it2 = itHarvest.Current.Select("Interval");
							if (it2.MoveNext()) { 
								p.harvIncr = Convert.ToInt32(it2.Current.Value);
							}
							it2 = itHarvest.Current.Select("HarvCriteria");
							if (it2.MoveNext()) {
								p.hdensfun = translateObject(it2.Current.Value);
							}
							it2 = itHarvest.Current.Select("IHarvCriteria");
							// The harvest age lists are padded to fba + 1 and mba + 1 before the
							// criteria are read. The FemalesAge and MalesAge attributes index into
							// them.
							while (p.hffun.Count <= fba) {
								p.hffun.Add(0.0);
							}
							while (p.hmfun.Count <= mba) {
								p.hmfun.Add(0.0);
							}
							if (it2.MoveNext()) {
								p.hcritfun = translateObject(it2.Current.Value);
							}
							it2 = itHarvest.Current.Select("FemalesAge");
							while (it2.MoveNext()) {
								int n = Convert.ToInt32(it2.Current.GetAttribute("age", ""));
								p.hffun[n] = translateObject(it2.Current.Value);
							}
							it2 = itHarvest.Current.Select("MalesAge");
							while (it2.MoveNext()) {
								int n = Convert.ToInt32(it2.Current.GetAttribute("age", ""));
								p.hmfun[n] = translateObject(it2.Current.Value);
							}
						}

						XPath.XPathNodeIterator itSupp = itPop.Current.Select("Supplementation");
						if (itSupp.MoveNext()) {
							it2 = itSupp.Current.Select("Supplement");
							if (it2.MoveNext()) { 
								p.supp = Convert.ToBoolean(it2.Current.Value);
							}
							it2 = itSupp.Current.Select("StartYear");
							if (it2.MoveNext()) {
								p.suppStart = Convert.ToInt32(it2.Current.Value);
							}
							it2 = itSupp.Current.Select("EndYear");
							if (it2.MoveNext()) {
								p.suppEnd = Convert.ToInt32(it2.Current.Value);
							}
							it2 = itSupp.Current.Select("Interval");
							if (it2.MoveNext()) {
								p.suppIncr = Convert.ToInt32(it2.Current.Value);
							}
							it2 = itSupp.Current.Select("Criteria");
							// Supplementation uses the same padding as harvest. Its Criteria
							// element is stored in sdensfun.
							while (p.sffun.Count <= fba) {
								p.sffun.Add(0.0);
							}
							while (p.smfun.Count <= mba) {
								p.smfun.Add(0.0);
							}
							if (it2.MoveNext()) {
								p.sdensfun = translateObject(it2.Current.Value);
							}
							it2 = itSupp.Current.Select("FemalesAge");
							while (it2.MoveNext()) {
								int n = Convert.ToInt32(it2.Current.GetAttribute("age", ""));
								p.sffun[n] = translateObject(it2.Current.Value);
							}
							it2 = itSupp.Current.Select("MalesAge");
							while (it2.MoveNext()) {
								int n = Convert.ToInt32(it2.Current.GetAttribute("age", ""));
								p.smfun[n] = translateObject(it2.Current.Value);
							}
						}

						XPath.XPathNodeIterator itGen = itPop.Current.Select("GeneticManagement");
						if (itGen.MoveNext()) {
							it2 = itGen.Current.Select("GMcriteria");
							if (it2.MoveNext()) {
								string s = it2.Current.Value.Trim();
								// A criterion of blank, "Empty" or "1" means always true and is
								// stored as null; any other text is read as a formula.
								if (s == "Empty" || s == "" || s == "1") {
									p.GMcriteria = null;
								} else {
									p.GMcriteria = translateObject(s);
								}
							}
							it2 = itGen.Current.Select("BreedMaintainK");
							if (it2.MoveNext()) {
								p.maintainK = Convert.ToBoolean(it2.Current.Value);
							}
							it2 = itGen.Current.Select("AvoidInbr");
							if (it2.MoveNext()) {
								p.avoidI = Convert.ToBoolean(it2.Current.Value);
							}
							it2 = itGen.Current.Select("AvoidInbrF");
							if (it2.MoveNext()) {
								string s = it2.Current.Value.Trim();
								// A blank or "Empty" inbreeding-avoidance value becomes the
								// formula "1" before translation, rather than null.
								if (s == "Empty" || s == "") {
									s = "1";
								}
								p.avoidinbr = translateObject(s);
							}
							it2 = itGen.Current.Select("PairMKdynamic");
							if (it2.MoveNext()) {
								p.MKdynamic = Convert.ToBoolean(it2.Current.Value);
								// Dynamic and static pairing by kinship are exclusive. Either one
								// being true sets MKpair. The check after SetKin clears MKpair
								// when neither is true.
								if (p.MKdynamic) {
									p.MKstatic = false;
									p.MKpair = true;
								}
							}
							it2 = itGen.Current.Select("PairMKStatic");
							if (it2.MoveNext()) {
								p.MKstatic = Convert.ToBoolean(it2.Current.Value);
								if (p.MKstatic) {
									p.MKdynamic = false;
									p.MKpair = true;
								}
							}
							it2 = itGen.Current.Select("SetKin");
							if (it2.MoveNext()) {
								string s = it2.Current.Value.Trim();
								// A blank or "Empty" SetKin value becomes "0" before translation.
								if (s == "Empty" || s == "") {
									s = "0";
								}
								p.setKin = translateObject(s);
							}
							if (!p.MKstatic && !p.MKdynamic) {
								p.MKpair = false;
							}

							it2 = itGen.Current.Select("MaxNMates");
							if (it2.MoveNext()) {
								string s = it2.Current.Value.Trim();
								// "Empty", blank or "0" mean no limit and are stored as a null
								// maxnmates.
								if (s == "Empty" || s == "" || s == "0") {
									p.maxnmates = null;
								} else {
									p.maxnmates = translateObject(s);
								}
							}

							it2 = itGen.Current.Select("PairLimitation");
							if (it2.MoveNext()) {
								string s = it2.Current.Value.Trim();
								if (s == "Empty" || s == "" || s == "1") {
									p.matefunc = null;
								} else {
									p.matefunc = translateObject(s);
								}
							}
							// pairflag follows whether matefunc is non-null. This runs even
							// without a PairLimitation element, so it then reflects the matefunc
							// already held.
							if (p.matefunc == null) {
								p.pairflag = false;
							} else {
								p.pairflag = true;
							}

							it2 = itGen.Current.Select("NumTriesFindMate");
							if (it2.MoveNext()) {
								p.matetries = Convert.ToInt32(it2.Current.Value);
							}
							it2 = itGen.Current.Select("PairTenure");
							if (it2.MoveNext()) {
								p.mateSplit = translateObject(it2.Current.Value.Trim());
							}
						}
					}
				}
			} catch {
				return (false);
			}
			// True is returned only after both stages finish without an exception.
			return (true);
		}
	}
}
