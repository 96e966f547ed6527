using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Globalization;

using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;

using System.Diagnostics;
using System.Threading;

using C1.Win.C1Chart;
using C1.Win.C1Input;
using System.Linq;

using MMMCore;

namespace vortex10lib
{
    public class v10Project
    {

        public string vversion;                                 //Version of this program
        public string name = "Project 1";                       //Project name
        public string vprojfilename;                            //Name of the project file
        public string vprojnotes = "";                          //User-defined comment that is maintained in project
        public string vpath;                                    //[DIR]/: starting directory; also where to write .vpj & Scenario_ files, if exists, may replace by full path for each scenario
        public string outpath;                                  //Full Path to output & summary files
        public bool IsSavedFormatEU;                            //Is the project saved in the Eu. standard (' ' 1000-separator, and ',' for decimal)
        public bool IsCurrentFormatEU;                          //Is the current format ' ' 1000-separator, and ',' for decimal?
        public int multi;                                       //Index appended to the summary file name when greater than 0
        public bool VLite;                                      //Set when running under the lite product
        public int awakeMinutes = 60;                           //Number of minutes that screensaver timer should be reset to keep running
        public bool keepAwake = true;                           //Should the computer system be kept awake for the run?
        /****Scenarios and Iteration flags*****/
        public List<Scenario> scenes;                           //List of Scenario classes in this project.
        public int nscenes = 1;                                 //Current number of scenarios
        public List<string> scenarioNames;                      //List of scenario names in this project
        public List<STscenario> STs;                            //Sensitivity test scenarios
        public Scenario MMscenario;                             //Scenario to be run via DLL
        public List<Step> steps;                                //Sequence of sub-year Steps, to be constructed at start of the runs.
        public object translocateSurv = (100.0);                //Survival rates
        public bool translocateFlag = false;                    //Set when Step 1 is TRANSLOCATE in VORTEX
        public bool excludeLastPop = false;                     //Flag later copies of populations in  selected scenarios
        public bool disperseSaturated = false;                  //If no vacancies in site, should we disperse?
        public bool eprogeny = false;                           //Record actual progeny data (birthdates, fates, etc) for segregation tests
        public bool UMK;                                        //Make mortality decisions unknown to VORTEX?
        public bool clones = false;                             //Testing of animal clones (undocumented)
        public bool rtGraphs = true;                            //Display all real-time graphs during iterations, for graphOn parameter on
        public int rtLines = 100;                               //Set by the LINES undocumented option
        public int animListFlag = 0;                            //Produce animal lists in output
        public bool censusFlag = false;                         //Include census runs in output
        public int censusRuns = 0;                              //Census runs
        public bool outHFlag = false;                           //Produce breakout of H(omozygosity) by age class in output
        public bool outNFlag = true;                            //Output Nall and Next tallies to addl .sum file (default=true)
        public int outGSvars = 0;                               //Number of gene diversity vars output, to request automatically
        public int outPSvars = 0;                               //Number of state vars output, to request automatically
        public bool popbase = false;                            //Force interpretation of base population calculations, even when translocate alone succeeds
        public bool delayMort0 = false;                         //Delay mortality for age 0 until disperse step?
        public int ISHarvest = 0;                               //Include or exclude IS in harvest calculations (0: BY,EV,1stHarvestStep; 1: Only BY; 2: BY, EV)
        public int breedPriority = 0;                           //Breeding priority: normally SE, BY, EV.  Alternatives would be BY,SE,EV or EV,BY,SE.  0=usual, 1=alt1, 2=alt2
        public int MKsubset = 0;                                //Use subset of haplotypes for MK test
        public double mkwt = -1;                                //one option for MK weighting
        public bool translocateRandomSequence = false;          //If set, reshuffle pop sites before each TRANSLOCATE step
        public int HoldingPen = 0;                              //Allows for holing translocated animals for up to 2 years (undocumented)
        public bool dynamicISupdate = false;                    //If set, the iterUpdate test will use intrinsic IS and adjusted survival objects 
        public FileStream sumfile;                              //Summary output file, all scenarios to go here, accessible by all, after closing
        public bool includeExtinctPSTallies = false;            //Flag to include extinct iterations in Pop state variable outputs
        public bool includeExtinctGDTallies = false;            //Flag to include extinct iterations in GenDiv outputs
        public bool quietRuns = false;                          //Flag to suppress any output to console
        public int fullAnimList = 0;                            //Full (versus abbreviated) animal or fixation lists are produced by various runs.
        public int stepWise = 0;                                //Run year-by-year, stepping from stage to stage 1:all 2:some (like during OLD ST)
        public string undocString = "";                         //Binding variable for the undocumented options text box.
        public List<string> undocOptions = new List<string>();  //Undocumented options varibale.
        public string inpversion = "10.5";                      //Version of Input file that is to be produced.
        public bool resumeRuns = false;                         //Resume runs in a previous output folder after being stopped.
        public List<string> extGVars;                           //Allele freq and/or gene div tallies requested by the (multiple) vortex() inside MetaPopVVV DLL
        public bool badValue = false;                           //Judge if bad value has been created in simulation
        public string v10Error = "OK";                          //Indicate if we are in an error state, set "OK" to clear error


        /// <summary>
        /// v10Project: constructor, starts from (1) filename, (2) newproj flag
        /// Inputs: Project file name string, Newproject Flag
        /// Outputs: Step sequence, scenario objects, sensitivity tests and summary file header
        /// </summary>
        public v10Project(string filename, bool newproj)
        {
            /****Constructor ****/
            v10Error = "OK";
            // The lite flag is taken from the running application's product name.
            if (Application.ProductName == "Eddy") VLite = true;
            vversion = Application.ProductVersion; //get Version of program

            NumberFormatInfo N = NumberFormatInfo.CurrentInfo;
            string dcap = N.NumberDecimalSeparator;
            // Only the decimal separator is tested; a comma marks the European format.
            IsCurrentFormatEU = (dcap == ",");  //test for ',' as a decimal marker which means European standard

            FileInfo filedir;
            try
            {
                vprojfilename = filename;       //setup project output pathname
                filedir = new FileInfo(filename);
                outpath = filedir.DirectoryName + "/VOutput";     //this is preferred location for outputs.
                if (!Directory.Exists(outpath)) Directory.CreateDirectory(outpath);
                outpath += "/";
                // The input project file is copied into VOutput next to the outputs, overwriting
                // an earlier copy.
                if (File.Exists(filename)) File.Copy(filename, outpath + filedir.Name, true);  //Copy the original file into the output directory.

                // This order is the sub-year step sequence for each year.
                steps = new List<Step>();  //Fill the Steps list
                steps.Add(Step.EV);
                steps.Add(Step.Breed);
                steps.Add(Step.Mortality);
                steps.Add(Step.Age);
                steps.Add(Step.Disperse);
                steps.Add(Step.Harvest);
                steps.Add(Step.Supplement);
                steps.Add(Step.rCalc);
                steps.Add(Step.Ktruncation);
                steps.Add(Step.GSUpdate);
                steps.Add(Step.PSUpdate);
                steps.Add(Step.ISUpdate);
                steps.Add(Step.Census);

                scenes = new List<Scenario>();
                scenarioNames = new List<string>();
                extGVars = new List<string>();
            }
            catch
            {
                // Only the first error is kept; a later failure never overwrites a message that is
                // already set.
                if (v10Error == "OK") v10Error = "Error in v10Project constructor";
                return;
            }

            //populate this project either from a pre-existing file, or from inputs requested from user
            if (newproj) scenarioNames.Add("Scenario 1");
            else if (!ReadProject(filename))
            {
                if (v10Error == "OK") v10Error = "Failure to read project file";
                return;
            }

            //Relative path:
            vpath = filedir.DirectoryName;
            // Later relative scenario paths resolve against the project directory.
            Directory.SetCurrentDirectory(vpath);

            //Set Up Scenario Objects.
            try
            {
                Scenario s;
                for (int i = 0; i < nscenes; i++)
                {
                    // XML projects load each scenario by name from the file, so scenarioNames
                    // needs nscenes entries.
                    if (!newproj && filename.ToLower().Contains("xml"))
                    {
                        s = new Scenario(this, i, scenarioNames[i], filename);  //we are reading scenarios from files
                    }
                    else
                    {
                        s = new Scenario(this, i);  //accept default input file names, used for new project, and old style sceanrios.
                    }
                    // A scenario error is shown and cleared, and the scenario is still added, so
                    // loading goes on.
                    if (v10Error != "OK")
                    {
                        MessageBox.Show(v10Error, "Error");
                        v10Error = "OK";
                    }
                    scenes.Add(s);
                }

                /*****SENSITIVITY TEST FILE READING******/
                if (!newproj && filename.ToLower().Contains("xml"))
                {
                    // When ST reading fails, the constructor returns before the summary file
                    // header is written.
                    if (!ReadSTxml(filename)) return; //Read an xml-style ST file
                }

                //Set up summary file with header lines.
                string sumfilename = outpath + name + ".sum";
                // With multi above 0 the index goes after the extension, e.g. "Proj.sum2".
                if (multi > 0) sumfilename += multi.ToString();
                // The header is written only for a new file, so an existing summary is appended to
                // rather than reset.
                if (!File.Exists(sumfilename))
                {
                    sumfile = new FileStream(sumfilename, FileMode.Create);
                    StreamWriter swr = new StreamWriter(sumfile);
                    swr.WriteLine(" Scenario;nRuns;  Population; det-r;stoch-r;SD(r);   PE;N-extant;SD(N-ext);   N-all;SD(N-all);GeneDiv;SD(GD);nAlleles;SD(nA);medianTE;    TE;  meanNe; StateVars; SD(StateVars)");
                    swr.Close();
                    sumfile.Close();
                }
            }
            catch
            {
                if (v10Error == "OK") v10Error = "Error in v10Project constructor";
                return;
            }
        }

        private bool ReadSTxml(string filename)
        {
            #region ReadXMLSTfile

            try
            {
                XmlDocument cfsetup = new XmlDocument();
                cfsetup.Load(filename);

                //Read from an XML-type input file.
                XPathNavigator nav = cfsetup.CreateNavigator();

                // Queries below are relative to the document's root element.
                nav.MoveToFirstChild();                                         //File Recognition element

                STs = new List<STscenario>();
                XPathNodeIterator it, ite = nav.Select("SensitivityTests/ST");
                while (ite.MoveNext())
                {
                    string tag = "";
                    it = ite.Current.Select("Name"); if (it.MoveNext()) tag = it.Current.Value;
                    // No template is passed: the constructor takes the scenario saved under the
                    // ST's name as its base, whose name the saver writes.
                    STscenario STsc = new STscenario(this, null, tag);

                    it = ite.Current.Select("Random"); if (it.MoveNext()) STsc.Sampled = Convert.ToBoolean(it.Current.Value);
                    it = ite.Current.Select("LHS"); if (it.MoveNext()) STsc.LHS = Convert.ToBoolean(it.Current.Value);
                    it = ite.Current.Select("SingleFactor"); if (it.MoveNext()) STsc.SingleFactor = Convert.ToBoolean(it.Current.Value);
                    it = ite.Current.Select("nSamples"); if (it.MoveNext()) STsc.nSamples = Convert.ToInt32(it.Current.Value);
                    it = ite.Current.Select("nSampled"); if (it.MoveNext()) STsc.nSampled = Convert.ToInt32(it.Current.Value);

                    string descr;
                    double bVal;
                    double minVal;
                    double maxVal;
                    double incr;
                    List<double> Vals;
                    XPathNodeIterator itvar, itvars = ite.Current.Select("STvars");
                    if (itvars.MoveNext())
                    {
                        itvar = itvars.Current.Select("STvar");
                        while (itvar.MoveNext())
                        {
                            // Each variable is reset to defaults, so a missing element gives 0 or
                            // "STvar" rather than the previous variable's value.
                            descr = "STvar";
                            bVal = 0;
                            minVal = 0;
                            maxVal = 0;
                            incr = 0;
                            Vals = new List<double>();
                            string GSlabl = null;

                            it = itvar.Current.Select("Description"); if (it.MoveNext()) descr = it.Current.Value;
                            it = itvar.Current.Select("GSlabel"); if (it.MoveNext()) GSlabl = it.Current.Value;
                            it = itvar.Current.Select("baseVal"); if (it.MoveNext()) bVal = Convert.ToDouble(it.Current.Value);
                            it = itvar.Current.Select("minVal"); if (it.MoveNext()) minVal = Convert.ToDouble(it.Current.Value);
                            it = itvar.Current.Select("maxVal"); if (it.MoveNext()) maxVal = Convert.ToDouble(it.Current.Value);
                            it = itvar.Current.Select("increment"); if (it.MoveNext()) incr = Convert.ToDouble(it.Current.Value);
                            XPathNodeIterator itvals = itvar.Current.Select("Vals");
                            if (itvals.MoveNext())
                            {
                                it = itvals.Current.Select("val");
                                while (it.MoveNext())
                                {
                                    // Values are parsed with the current culture; reading the
                                    // scenarios has already converted the file to it.
                                    double val = Convert.ToDouble(it.Current.Value);
                                    Vals.Add(val);
                                }
                            }

                            STscenario.STvar V = new STscenario.STvar();
                            V.description = descr; V.GSlabel = GSlabl; V.baseVal = bVal; V.minVal = minVal; V.maxVal = maxVal; V.incr = incr; V.Vals = Vals;
                            STsc.STvars.Add(V);
                        }
                    }
                }
            }
            catch
            {
                if (v10Error == "OK") v10Error = "ReadSTxml failed";
                return false;
            }
            return true;
            #endregion ReadXMLSTfile
        }

        /// <summary>
        /// Setting this clears and re-parses the option list; keepAwake is reset to true, but other
        /// flags set by earlier options are never cleared.
        /// </summary>
        public string undocOptionsString
        {
            get { return undocString; }
            set
            {
                char[] schars = new char[2] { ' ', ';' };
                undocOptions = new List<string>();
                keepAwake = true;
                undocString = "";

                //Undocumented options are to evaluated in the following categories
                if (value.Trim(schars) == "") return;
                // Options are uppercased and split on spaces and semicolons.
                undocString = value.ToUpper().Trim(schars);
                string[] tempundoc = undocString.Split(schars);
                foreach (string s in tempundoc)
                {
                    if (s.Trim().Length > 0)
                    {
                        if (s.StartsWith("PB") || s.StartsWith("POP")) popbase = true;
                        if (s.StartsWith("QUIET")) quietRuns = true;
                        // s is already uppercase, so ToUpper here changes nothing.
                        if (s == "S" || s.ToUpper() == "SLEEP") keepAwake = false;
                        // Any token starting with H, except HP, turns on outHFlag.
                        if (s[0] == 'H' && !s.StartsWith("HP")) outHFlag = true;
                        // "EMK" alone gives weight 0; "EMK0.5" gives 0.5.
                        if (s.StartsWith("EMK")) { if (s.Length > 3) mkwt = Convert.ToDouble(s.Substring(3)); else mkwt = 0; }
                        if (s.StartsWith("EP")) eprogeny = true;
                        if (s.StartsWith("UNK")) UMK = true;
                        if (s.StartsWith("CLONE")) clones = true;
                        // PS, GS and LINES need a number right after the prefix; "PS" alone
                        // throws, and the exception passes to the caller.
                        if (s.StartsWith("PS")) outPSvars = Convert.ToInt32(s.Substring(2));
                        if (s.StartsWith("GS")) outGSvars = Convert.ToInt32(s.Substring(2));
                        if (s.StartsWith("LINES")) rtLines = Convert.ToInt32(s.Substring(5));

                        undocOptions.Add(s.Trim(schars));
                    }
                }
            }
        }

        /// <summary>
        /// v10Project.ReadProject
        /// Precursor: Existing project file
        /// Successors: ReadXMLProject
        /// Inputs: Disk file, regardless whether vpj or xml
        /// Outputs: project flags as read from the Disk file
        /// Instantiates: None
        /// Known Callers: Constructor
        /// 
        /// Brief Proceedure:
        ///     a) Calls ReadxmlProject
        ///     b) That routine reads the listed project parameters.
        /// </summary>        
        private bool ReadProject(string filename)
        {
            //Try to determine whether the .VPJ file is to be read, or a .xml file.
            if (filename.ToLower().Contains("xml"))
            {
                // Only the file name is checked: any name containing "xml" is read as XML.
                if (!ReadXMLProject(filename)) return false;
            }
            else
            {
                if (v10Error == "OK") v10Error = "ProjectFile in incorrect format; not xml.\n\rIf trying to read old vpj format, re-enter all inputs.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// v10Project.ReadXMLProject
        /// Precursor: Existing XML project file
        /// Inputs: None
        /// Outputs: project flags as read from disk file
        /// Instantiates: None
        /// Known Callers: Constructor.
        /// </summary>
        /// <returns></returns>
        private bool ReadXMLProject(string xmlfilename)
        {
            #region ReadXMLProject
            try
            {
                //Read from an XML-type input file.
                XmlDocument cfsetup = new XmlDocument();
                cfsetup.Load(xmlfilename);

                //Check for file type
                if (!cfsetup.DocumentElement.Name.Contains("VORTEX")) return false;

                XPathNavigator nav = cfsetup.CreateNavigator();
                nav.MoveToFirstChild();                                         //File Recognition element
                XPathNodeIterator it, ite = nav.Select("GeneralProjectInformation");
                if (ite.MoveNext())
                {
                    it = ite.Current.Select("ProjectTitle"); if (it.MoveNext()) name = it.Current.Value;
                    it = ite.Current.Select("ProjectPath"); if (it.MoveNext()) vpath = it.Current.Value;
                    it = ite.Current.Select("ProjectNotes"); if (it.MoveNext()) vprojnotes = it.Current.Value;

                    // Older files without this element are taken to be in the current format.
                    it = ite.Current.Select("IsSavedFormatEU"); if (it.MoveNext()) IsSavedFormatEU = Convert.ToBoolean(it.Current.Value);
                    else IsSavedFormatEU = IsCurrentFormatEU;

                    it = ite.Current.Select("nscenes"); if (it.MoveNext()) nscenes = Convert.ToInt32(it.Current.Value);

                    it = ite.Current.Select("SpecialOptions/rtGraphs"); if (it.MoveNext()) rtGraphs = Convert.ToBoolean(it.Current.Value);
                    it = ite.Current.Select("SpecialOptions/quietRuns"); if (it.MoveNext()) quietRuns = Convert.ToBoolean(it.Current.Value);
                    it = ite.Current.Select("SpecialOptions/excludeLastPop"); if (it.MoveNext()) excludeLastPop = Convert.ToBoolean(it.Current.Value);
                    it = ite.Current.Select("SpecialOptions/AnimListFlag");
                    // Both old boolean values and newer integer values are accepted.
                    if (it.MoveNext()) { if (it.Current.Value == "False") animListFlag = 0; else if (it.Current.Value == "True") animListFlag = 1; else animListFlag = Convert.ToInt32(it.Current.Value); }
                    it = ite.Current.Select("SpecialOptions/fullAnimList");
                    if (it.MoveNext()) { if (it.Current.Value == "False") fullAnimList = 0; else if (it.Current.Value == "True") fullAnimList = 1; else fullAnimList = Convert.ToInt32(it.Current.Value); }
                    it = ite.Current.Select("SpecialOptions/censusFlag"); if (it.MoveNext()) censusFlag = Convert.ToBoolean(it.Current.Value);
                    // censusRuns is read only when censusFlag is set; otherwise it is forced to 0.
                    if (censusFlag) { it = ite.Current.Select("SpecialOptions/censusRuns"); if (it.MoveNext()) censusRuns = Convert.ToInt32(it.Current.Value); }
                    else censusRuns = 0;
                    it = ite.Current.Select("SpecialOptions/outHFlag"); if (it.MoveNext()) outHFlag = Convert.ToBoolean(it.Current.Value);
                    outNFlag = true;
                    it = ite.Current.Select("SpecialOptions/outGSvars"); if (it.MoveNext()) outGSvars = Convert.ToInt32(it.Current.Value);
                    it = ite.Current.Select("SpecialOptions/outPSvars"); if (it.MoveNext()) outPSvars = Convert.ToInt32(it.Current.Value);
                    it = ite.Current.Select("SpecialOptions/ISHarvest"); if (it.MoveNext()) ISHarvest = Convert.ToInt32(it.Current.Value);
                    it = ite.Current.Select("SpecialOptions/breedPriority"); if (it.MoveNext()) breedPriority = Convert.ToInt32(it.Current.Value);
                    it = ite.Current.Select("SpecialOptions/MKsubset"); if (it.MoveNext()) MKsubset = Convert.ToInt32(it.Current.Value);
                    it = ite.Current.Select("SpecialOptions/GDinclude"); if (it.MoveNext()) includeExtinctGDTallies = Convert.ToBoolean(it.Current.Value);
                    it = ite.Current.Select("SpecialOptions/PSinclude"); if (it.MoveNext()) includeExtinctPSTallies = Convert.ToBoolean(it.Current.Value);
                    it = ite.Current.Select("SpecialOptions/delayMort0"); if (it.MoveNext()) delayMort0 = Convert.ToBoolean(it.Current.Value);
                    it = ite.Current.Select("SpecialOptions/dynamicISupdate"); if (it.MoveNext()) dynamicISupdate = Convert.ToBoolean(it.Current.Value);
                    it = ite.Current.Select("SpecialOptions/HoldingPen"); if (it.MoveNext()) HoldingPen = Convert.ToInt32(it.Current.Value);
                    it = ite.Current.Select("SpecialOptions/TranslocateRandom"); if (it.MoveNext()) translocateRandomSequence = Convert.ToBoolean(it.Current.Value);
                    // This goes through the property setter, so the option flags are set while the
                    // file is read.
                    it = ite.Current.Select("SpecialOptions/UndocumentedOptions"); if (it.MoveNext()) undocOptionsString = it.Current.Value;
                }

                XPathNodeIterator itescen = nav.Select("Scenario");
                int lastn = 0;
                // The count of Scenario elements sets nscenes both ways, up or down; a scenario
                // with no Name leaves an empty slot, or none if it is the last one.
                while (itescen.MoveNext())
                {
                    lastn++;
                    if (lastn > nscenes) nscenes = lastn;
                    XPathNodeIterator itscset = itescen.Current.Select("Settings/Name");
                    if (itscset.MoveNext())
                    {
                        while (scenarioNames.Count < lastn) scenarioNames.Add("");
                        scenarioNames[lastn - 1] = itscset.Current.Value;
                    }
                }
                if (lastn < nscenes) nscenes = lastn;   //Resets number of scenarios to what's available.
            }
            catch
            {
                if (v10Error == "OK") v10Error = "Error reading XML project file.";
                return false;
            }
            return true;
            #endregion ReadXMLProject
        }

        /// <summary>
        /// v10Project.SaveProject, no file name specified, defaults to solo arg
        /// v10Project.SaveProject(string)
        /// </summary>
        public bool SaveProject(string saveFileName) { return SaveProject(saveFileName, true); }

        /// <summary>
        /// v10Project.SaveProject(string, bool solo)
        ///  saves the project as xml, keeping .bak/.bk2 backups, and copies the xml file to the VOutput directory
        /// ALSO saves individual scenario input files, and detmatrix file, if "solo" is set.
        /// </summary>
        public bool SaveProject(string saveFileName, bool solo)
        {
            FileInfo fi;
            try
            {
                // A null name saves to the current project file; any other name becomes the
                // project file.
                if (saveFileName == null) saveFileName = vprojfilename;
                else vprojfilename = saveFileName;
                fi = new FileInfo(vprojfilename);
                vpath = fi.DirectoryName;
                Directory.SetCurrentDirectory(vpath);  //for relative path

                if (saveFileName.ToLower().EndsWith(".vpj"))
                {
                    // A .vpj name is switched to .xml before the save.
                    saveFileName = saveFileName.Replace(".vpj", ".xml");
                    vprojfilename = saveFileName;
                    MessageBox.Show("Saving project in file: " + saveFileName);
                }

                if (File.Exists(saveFileName))
                {
                    // Two backup generations: the old .bak moves to .bk2, then the current file
                    // becomes .bak.
                    string dupfilename = saveFileName + ".bak";
                    if (File.Exists(dupfilename))
                    {
                        string dupfilename2 = saveFileName + ".bk2";
                        File.Copy(dupfilename, dupfilename2, true);
                    }
                    File.Copy(saveFileName, dupfilename, true);            //overwrite the .bak file if exists
                }
            }
            catch
            {
                if (v10Error == "OK") v10Error = "Error saving project";
                return false;
            }

            //Write out the xml versions of the project and its component scenarios
            if (!SaveXMLProject(saveFileName)) { v10Error = "Error saving project file."; return false; }

            //copy the project file, to the VOutput subdirectory.
            try
            {
                // outpath follows the directory the project is saved to.
                outpath = vpath + "/VOutput";     //this is preferred location for outputs.
                if (!Directory.Exists(outpath)) Directory.CreateDirectory(outpath);
                outpath += "/";
                if (File.Exists(saveFileName)) File.Copy(saveFileName, outpath + fi.Name, true);
            }
            catch
            {
                if (v10Error == "OK") v10Error = "Error saving project " + saveFileName + " to backup " + outpath + fi.Name;
                return false;
            }

            //these next two are to be run stand-alone. Other cases must be deferred to only create files after gui data extracted.
            try
            {
                // Input and detmatrix files are written only when solo is set.
                if (solo)
                {
                    if (!writeInput()) return false;
                    if (!detWrite()) return false;
                }
            }
            catch
            {
                if (v10Error == "OK") v10Error = "Error saving project when writing Input file";
                return false;
            }
            return true;
        }

        //Write out the project file in xml form.
        /// <summary>
        /// v10Project.SaveXMLProject(filename)
        /// Restructures all parameters into an XML document
        /// Precursor: Existing Working project
        /// Inputs: Pathname for output file
        /// Outputs: Final XML file, as written to disk
        /// Instantiates: None
        /// Known Callers: SaveProject(), repeatScenario()
        /// </summary>     
        public bool SaveXMLProject(string xmlSaveFileName)
        {
            #region SaveXMLProject
            try
            {
                XmlDocument cfsetup = new XmlDocument();        //setup target xml document

                XmlElement root = cfsetup.CreateElement("VORTEXInputFile");             //Main branch with root of document
                root.SetAttribute("Version", vversion);
                cfsetup.AppendChild(root);

                XmlElement parent = cfsetup.CreateElement("GeneralProjectInformation");   //Subbranch for project information
                parent.SetAttribute("title", name);
                root.AppendChild(parent);

                XmlElement child = cfsetup.CreateElement("ProjectTitle"); child.InnerText = name;
                parent.AppendChild(child);
                child = cfsetup.CreateElement("ProjectPath"); child.InnerText = vpath;
                parent.AppendChild(child);
                child = cfsetup.CreateElement("ProjectNotes"); child.InnerText = vprojnotes;
                parent.AppendChild(child);
                // The current culture's format is written, not the one the file was read with.
                child = cfsetup.CreateElement("IsSavedFormatEU"); child.InnerText = IsCurrentFormatEU.ToString();
                parent.AppendChild(child);
                child = cfsetup.CreateElement("nscenes"); child.InnerText = nscenes.ToString();
                parent.AppendChild(child);

                XmlElement so = cfsetup.CreateElement("SpecialOptions");                  //Subbranch for all global options
                parent.AppendChild(so);

                child = cfsetup.CreateElement("rtGraphs"); child.InnerText = rtGraphs.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("quietRuns"); child.InnerText = quietRuns.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("excludeLastPop"); child.InnerText = excludeLastPop.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("AnimListFlag"); child.InnerText = animListFlag.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("fullAnimList"); child.InnerText = fullAnimList.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("censusFlag"); child.InnerText = censusFlag.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("censusRuns"); child.InnerText = censusRuns.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("outHFlag"); child.InnerText = outHFlag.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("outGSvars"); child.InnerText = outGSvars.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("outPSvars"); child.InnerText = outPSvars.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("ISHarvest"); child.InnerText = ISHarvest.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("breedPriority"); child.InnerText = breedPriority.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("MKsubset"); child.InnerText = MKsubset.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("GDinclude"); child.InnerText = includeExtinctGDTallies.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("PSinclude"); child.InnerText = includeExtinctPSTallies.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("delayMort0"); child.InnerText = delayMort0.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("dynamicISupdate"); child.InnerText = dynamicISupdate.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("HoldingPen"); child.InnerText = HoldingPen.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("TranslocateRandom"); child.InnerText = translocateRandomSequence.ToString();
                so.AppendChild(child);
                child = cfsetup.CreateElement("UndocumentedOptions"); child.InnerText = undocString;
                so.AppendChild(child);

                // Scenarios are checked and written in list order, so their position in the file
                // matches their index.
                foreach (Scenario sc in scenes)
                {
                    sc.checkUndocOptions();
                    if (!sc.SaveXMLScenario(cfsetup, root)) return false;  //Save each scenario in turn
                }

                //Sensitivity tests
                XmlElement sts = cfsetup.CreateElement("SensitivityTests");
                if (STs == null) sts.SetAttribute("STs", "0"); else sts.SetAttribute("STs", STs.Count.ToString());
                root.AppendChild(sts);

                if (STs != null)
                {
                    for (int k = 0; k < STs.Count; k++)
                    {
                        STscenario STsc = STs[k];

                        XmlElement stelem = cfsetup.CreateElement("ST"); sts.AppendChild(stelem);

                        child = cfsetup.CreateElement("Name"); child.InnerText = STsc.STname.ToString();
                        stelem.AppendChild(child);
                        child = cfsetup.CreateElement("Base"); child.InnerText = STsc.STbase.name.ToString();
                        stelem.AppendChild(child);
                        child = cfsetup.CreateElement("Random"); child.InnerText = STsc.Sampled.ToString();
                        stelem.AppendChild(child);
                        child = cfsetup.CreateElement("LHS"); child.InnerText = STsc.LHS.ToString();
                        stelem.AppendChild(child);
                        child = cfsetup.CreateElement("SingleFactor"); child.InnerText = STsc.SingleFactor.ToString();
                        stelem.AppendChild(child);
                        child = cfsetup.CreateElement("nSamples"); child.InnerText = STsc.nSamples.ToString();
                        stelem.AppendChild(child);
                        child = cfsetup.CreateElement("nSampled"); child.InnerText = STsc.nSampled.ToString();
                        stelem.AppendChild(child);

                        XmlElement stvarselem = cfsetup.CreateElement("STvars"); stvarselem.SetAttribute("nvars", STsc.STvars.Count.ToString());
                        stelem.AppendChild(stvarselem);
                        for (int i = 0; i < STsc.STvars.Count; i++)
                        {
                            STscenario.STvar V = STsc.STvars[i];

                            XmlElement stvarelem = cfsetup.CreateElement("STvar"); stvarelem.SetAttribute("var", (i + 1).ToString());
                            stvarselem.AppendChild(stvarelem);

                            child = cfsetup.CreateElement("Description"); child.InnerText = V.description;
                            stvarelem.AppendChild(child);
                            child = cfsetup.CreateElement("GSlabel"); child.InnerText = V.GSlabel;
                            stvarelem.AppendChild(child);
                            child = cfsetup.CreateElement("baseVal"); child.InnerText = V.baseVal.ToString();
                            stvarelem.AppendChild(child);
                            child = cfsetup.CreateElement("minVal"); child.InnerText = V.minVal.ToString();
                            stvarelem.AppendChild(child);
                            child = cfsetup.CreateElement("maxVal"); child.InnerText = V.maxVal.ToString();
                            stvarelem.AppendChild(child);
                            child = cfsetup.CreateElement("increment"); child.InnerText = V.incr.ToString();
                            stvarelem.AppendChild(child);
                            XmlElement stveelem = cfsetup.CreateElement("Vals"); stvarelem.AppendChild(stveelem);
                            for (int j = 0; j < V.Vals.Count; j++)
                            {
                                child = cfsetup.CreateElement("val"); child.InnerText = V.Vals[j].ToString();
                                stveelem.AppendChild(child);
                            }
                        }
                    }
                }
                cfsetup.Save(xmlSaveFileName);       //Actually write out the document (overwrites if it exists already)
            }
            catch
            {
                if (v10Error == "OK") v10Error = "Error saving project as xml";
                return false;
            }
            return true;
            #endregion SaveXMLProject
        }

        /// <summary>
        /// v10Project.writeInput
        /// Precursor: Existing Working project to export
        /// Inputs: None
        /// Outputs: Writes out set of input files, one per scenario
        /// Instantiates: None
        /// </summary>
        public bool writeInput()
        {
            #region writeInput()
            /*****write out INPUT data*****/
            foreach (Scenario sc in scenes)
            {
                // Scenarios with isAM set are skipped.
                if (sc.isAM) continue;
                if (!sc.writeInput()) return false;
            }
            #endregion writeInput()
            return true;
        }

        /// <summary>
        /// write out detmatrix file for scenarios
        /// v10Project.detWrite()
        /// Precursor: Existing Working project to export
        /// Inputs: None
        /// Outputs: detmatrix output of each scenario
        /// Instantiates: None
        /// </summary>
        public bool detWrite()
        {
            #region dmatWrite()
            /*****write out DETMATRIX data*****/
            foreach (Scenario sc in scenes)
            {
                if (sc.isAM) continue;
                if (!sc.detWrite()) return false;
            }
            #endregion dmatWrite()
            return true;
        }

        public bool copySpecialOptions(v10Project newProj)
        {
            newProj.rtGraphs = rtGraphs;
            newProj.breedPriority = breedPriority;
            newProj.MKsubset = MKsubset;
            newProj.HoldingPen = HoldingPen;
            newProj.dynamicISupdate = dynamicISupdate;
            newProj.translocateRandomSequence = translocateRandomSequence;
            newProj.quietRuns = quietRuns;
            newProj.rtLines = rtLines;
            // Setting the string again re-parses it in the target project, so the flags it sets
            // are applied there too.
            newProj.undocOptionsString = undocOptionsString;
            return true;
        }

        //Return a scenario based on name
        public Scenario getScene(string scname)
        {
            // Returns the first scenario with that name, or null if none has it.
            return scenes.Find(s => s.name == scname);
        }

        //addScenario with default parameters
        public int addScenario(string scname)
        {
            try
            {
                if (scname == null) scname = "New Scenario";
                Scenario newsc = new Scenario(this, scname);
                if (v10Error != "OK") return -1;
                scenes.Add(newsc);
            }
            catch
            {
                if (v10Error == "OK") v10Error = "Error in addScenario";
                return -1;
            }
            // The returned index is read from nscenes after the add, so it relies on the Scenario
            // constructor having counted the new scenario.
            return nscenes - 1;
        }
        public string addScenario(int sc)
        {
            string retstr = null;
            try
            {
                Scenario newsc = new Scenario(this, sc);
                if (v10Error != "OK") return null;
                scenes.Add(newsc);
                retstr = newsc.name;
            }
            catch
            {
                if (v10Error == "OK") v10Error = "Error in addScenario";
                return null;
            }
            return retstr;
        }
        public int addScenario()
        {
            // The new scenario takes the current count as its index, which is also the returned
            // value.
            int sc = nscenes;
            try
            {
                Scenario newsc = new Scenario(this, sc);
                if (v10Error != "OK") return -1;
                scenes.Add(newsc);
            }
            catch
            {
                if (v10Error == "OK") v10Error = "Error in addScenario";
                return -1;
            }
            return sc;
        }

        /// <summary>
        /// v10Project.copyScenario(...)
        /// Precursor: source scenario exists, and is working
        /// Inputs: source scenario details
        /// Outputs: new instance of scenario object with same settings
        /// Instantiates: None
        /// Known Callers: repeatScenario()
        /// </summary>
        public int copyScenario(Scenario scBase, string copyname, int copies)
        {
            try
            {
                if (copyname == null) copyname = scBase.name + "-Copy";
                string copynamebase = copyname;
                int k = 1;
                for (int i = 0; i < copies; i++)
                {
                    // The suffix counter k is shared by all copies, so names go base, base2, base3
                    // and so on, skipping any already in scenarioNames; e.g. if "A-Copy" exists,
                    // the copies become "A-Copy2" and "A-Copy3".
                    while (scenarioNames.Contains(copyname))
                    {
                        k++;
                        copyname = copynamebase + k.ToString();
                    }
                    Scenario newsc = new Scenario(this, copyname, scBase);
                    if (v10Error != "OK") return -1;
                    scenes.Add(newsc);
                }
            }
            catch { if (v10Error == "OK") v10Error = "Error in copyScenario"; return -1; }
            // Returns nscenes - 1 as the index of the last copy; this relies on the Scenario
            // constructor updating nscenes.
            return nscenes - 1;
        }
        public int copyScenario(Scenario scBase, string copyname)
        {
            return copyScenario(scBase, copyname, 1);
        }
        public int copyScenario(Scenario scBase, int copies)
        {
            return copyScenario(scBase, null, copies);
        }
        public int copyScenario(Scenario scBase)
        {
            return copyScenario(scBase, null, 1);
        }
        public int copyScenario(int sc, string copyname)
        {
            return copyScenario(sc, copyname, 1);
        }
        public int copyScenario(int sc, int copies)
        {
            return copyScenario(sc, null, copies);
        }
        public int copyScenario(int sc)
        {
            return copyScenario(sc, null, 1);
        }
        public int copyScenario(int sc, string copyname, int copies)
        {
            try
            {
                Scenario scBase = scenes[sc];
                return copyScenario(scBase, copyname, copies);
            }
            catch
            {
                if (v10Error == "OK") v10Error = "Error in copyScenario";
                return -1;
            }
        }

        public bool moveScenario(int oldIndex, int newIndex)
        {
            // Indexes are checked against nscenes, not scenes.Count; a bad target index is clamped
            // into range rather than refused.
            if (oldIndex < 0 || oldIndex >= nscenes) return false;
            try
            {
                if (newIndex < 0) newIndex = 0;
                if (newIndex >= nscenes) newIndex = nscenes - 1;
                Scenario sc = scenes[oldIndex];
                // When moving down, the item is inserted past its target before the old copy is
                // removed, so it lands at newIndex once the list shifts back; e.g. moving 1 to 3
                // inserts at 4 and removes at 1.
                if (newIndex > oldIndex)
                {
                    scenes.Insert(newIndex + 1, sc);
                    scenes.RemoveAt(oldIndex);
                    // Only the span between the two positions changes order, so only those indexes
                    // and names are rewritten.
                    for (int i = oldIndex; i <= newIndex; i++)
                    {
                        scenes[i].scIndex = i;
                        scenarioNames[i] = scenes[i].name;
                    }
                }
                // When moving up, the insert pushes the old copy one place later, so it is removed
                // at oldIndex + 1.
                if (oldIndex > newIndex)
                {
                    scenes.Insert(newIndex, sc);
                    scenes.RemoveAt(oldIndex + 1);
                    for (int i = newIndex; i <= oldIndex; i++)
                    {
                        scenes[i].scIndex = i;
                        scenarioNames[i] = scenes[i].name;
                    }
                }
            }
            catch
            {
                if (v10Error == "OK") v10Error = "Error in moveScenario";
                return false;
            }

            return true;
        }

        public bool removeScenario(string scname)
        {
            // The loop keeps counting up to the nscenes it reads each time; after a removal the
            // next scenario shifts into slot i and is not checked.
            for (int i = 0; i < nscenes; i++) if (scenes[i].name == scname) if (!removeScenario(i)) return false;
            return true;
        }
        public bool removeScenario(int sc)
        {
            try
            {
                //fix up STs references
                if (scenes[sc].ST && STs != null)
                {
                    // Counts down so RemoveAt does not skip the item that shifts into the freed
                    // slot.
                    for (int i = STs.Count - 1; i >= 0; i--) if (STs[i].STbase.scIndex == sc) STs.RemoveAt(i);
                }
                scenarioNames.RemoveAt(sc);
                // Later scenarios are renumbered before removal, so scIndex keeps matching the
                // list position.
                for (int i = sc + 1; i < nscenes; i++) scenes[i].scIndex--;
                scenes.RemoveAt(sc);
                nscenes--;
            }
            catch { if (v10Error == "OK") v10Error = "Error in removeScenario"; return false; }
            return true;
        }
        public bool removeScenario(Scenario sc)
        {
            int i = sc.scIndex;
            if (!removeScenario(i)) return false;
            return true;
        }

        //ST variant with pre-built save pathname
        public bool repeatScenario(int sc, int copies, int multiX)
        {
            // The copies are appended after the existing scenarios, so every index from
            // firstScIndex up is a temporary copy.
            int firstScIndex = nscenes;
            bool hold_rtGraphs = rtGraphs;          //Hold real time graphs flag,
            for (int i = 1; i <= copies; i++)       //and double up iterations, setting graph flag to off.
            {
                string copyname = scenes[sc].name + "(" + i.ToString() + ")";   //operates on a standard scenario, not an ST var
                int newsc = copyScenario(sc, copyname);
                if (newsc < 0) return false;
                // With more than one copy, graphs stay off for the rest of the loop; the held flag
                // is restored only on the success path at the end.
                if (copies > 1) rtGraphs = false;       //turn off graph display for multiple iterations: this will remain false on solo
                scenes[sc].checkUndocOptions();         //Check for undocumented options (again, for first scenario output)
                scenes[newsc].ST = true;
                // With multiX below 2 each copy runs here in this process; otherwise running is
                // left to the spawned processes.
                if (multiX < 2 && !runScenario(newsc, true)) return false;
            }
            if (multiX > 1)             //set up the multiple runs
            {
                string infilename = vpath + "/" + name + "_Xfile.xml";    //saved once and copied for each of the next sets.
                // The project is saved with the copies included, so the spawned processes can find
                // them by index.
                if (!SaveXMLProject(infilename)) return false;

                //setup the lists of command lines for writing before spawning
                int countnew = nscenes - firstScIndex;
                // No more processes are started than there are new scenarios, so every command
                // line carries at least one index.
                if (multiX > countnew) multiX = countnew;
                int jx = 0;                     //Spreads the load in a round-robin fashion
                string[] patharg = new string[multiX];
                int j;
                // Each argument opens a quoted file name and then a second quote; the closing
                // quote is appended after the ST and M tags, so the index list and tags form one
                // quoted argument.
                for (j = 0; j < multiX; j++) patharg[j] = "\"" + infilename + "\" \"";
                // Each process gets every multiX-th new scenario index, 1-based past the old
                // count: with firstScIndex 3, 5 new copies and multiX 2, process 1 gets " 4 6 8"
                // and process 2 gets " 5 7".
                for (int i = 1; i <= countnew; i++)
                {
                    patharg[jx] += " " + (firstScIndex + i);
                    jx++;
                    if (jx >= multiX) jx = 0;
                }

                string exepath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Vortex10Command.exe");
                for (j = 0; j < multiX; j++)
                {
                    if (scenes[sc].STAllOutput) patharg[j] += " ALL";
                    // The M tag numbers each process from 1; the same number names the _Done file
                    // that this method waits for below.
                    patharg[j] += " ST M" + (j + 1) + "\"";
                    Process.Start(exepath, patharg[j]);                              //runs the program(s)
                    // A one-second pause separates the process launches.
                    Thread.Sleep(1000);
                }
                //Do automatic actions for the end of the process, waiting for all the processes to end.
                string[] donename = new string[multiX];
                for (j = 0; j < multiX; j++) donename[j] = outpath + name + "_Done." + (j + 1);
                j = 0;
                // Waits for the _Done files strictly in process order and polls every five seconds
                // with no timeout; if any process never writes its file, this loop never ends.
                while (j < multiX)
                {
                    while (!File.Exists(donename[j])) Thread.Sleep(5000);
                    j++;
                }
                // The shared input file and the _Done markers are removed only after every process
                // has finished, so a later run does not see stale markers.
                File.Delete(infilename);
                for (j = 0; j < multiX; j++) File.Delete(donename[j]);
            }
            // Removes the temporary copies from the end back to firstScIndex, so each removal
            // leaves lower indexes unchanged.
            for (int i = nscenes; i > firstScIndex; i--)   //clean up the new scenarios
            {
                if (!removeScenario(i - 1)) return false;
            }
            rtGraphs = hold_rtGraphs;                        //restore flag for real time graphs
            if (copies > 1 && !quietRuns) MessageBox.Show("Finished running scenarios!", "Vortex10 simulations");
            return true;
        }
        public bool repeatScenario(Scenario sc, int copies, int multi)
        {
            return repeatScenario(sc.scIndex, copies, multi);
        }
        public bool repeatAllScenarios(int copies)
        {
            for (int i = 0; i < nscenes; i++)
            {
                if (!repeatScenario(i, copies, multi)) return false;
            }
            return true;
        }

        /// <summary>
        /// v10Project.runAllScenarios
        /// Precursor: existing project with scenarios ready to run
        /// Successors: None
        /// Inputs:  None
        /// Outputs: Summary output file to disk
        /// Instantiates: Scenario runtime objects -> Vortex
        /// </summary>
        public bool runAllScenarios() { return runAllScenarios(0); }

        /// <summary>
        /// v10Project.runAllScenarios
        /// Precursor: existing project with scenarios ready to run
        /// Successors: None
        /// Inputs:  wiseStep 0=normal, 1=goto next step, 2= goto next step of certain types (OLD ST makes them 2 when multiple iterations to run, so that they occur in em,rest,bnhdege sequence )
        /// Outputs: Summary output file to disk
        /// Instantiates: Scenario runtime objects -> Vortex
        /// </summary>
        public bool runAllScenarios(int wiseStep)
        {
            bool hold_rtGraphs;
            stepWise = wiseStep;
            //Iterate scenarios here.
            for (int i = 0; i < nscenes - 1; i++)
            {
                hold_rtGraphs = scenes[i].ST;
                scenes[i].ST = false;   //ST Behavior - eras real time graphs if ST is set.
                if (!scenes[i].runScenario(true)) return false;
                scenes[i].ST = hold_rtGraphs;  //restore ST setting.
            }
            hold_rtGraphs = scenes[nscenes - 1].ST;
            scenes[nscenes - 1].ST = false;  //Force last scenario graphs to remain.
            // With no scenarios nscenes - 1 is -1 and this indexing throws.
            if (!scenes[nscenes - 1].runScenario()) return false;
            scenes[nscenes - 1].ST = hold_rtGraphs;
            return true;
        }

        public bool runScenario(int scIndex, int wiseStep, bool closeGraph)
        { 
            // Only an index past the end is refused here; a negative index reaches the list and
            // throws.
            if (scenes.Count <= scIndex) return false;
            stepWise = wiseStep;
            return scenes[scIndex].runScenario(closeGraph);
        }
        public bool runScenario(int scIndex, int wiseStep) { return runScenario(scIndex, wiseStep, false); }
        public bool runScenario(int scIndex, bool closeGraph) { return runScenario(scIndex, 0, closeGraph); }
        public bool runScenario(int scIndex) { return runScenario(scIndex, 0, false); }

        //A single runIter,
        //overloaded with a sc-index for other scenarios
        public bool runIter(Scenario sc) { return sc.runIter(); }
        public bool runIter(int scIndex)
        {
            if (scenes.Count <= scIndex) return false;
            return scenes[scIndex].runIter();
        }


        //overloaded with a sc-index for other scenarios
        public bool VortexYear(Scenario sc) { return sc.VortexYear(); }
        public bool VortexYear(Scenario sc, int r, int y) { return sc.VortexYear(r, y); }
        public bool VortexYear(int scIndex)
        {
            if (scenes.Count <= scIndex) return false;
            return scenes[scIndex].VortexYear();
        }
        public bool VortexYear(int scIndex, int r, int y)
        {
            if (scenes.Count <= scIndex) return false;
            return scenes[scIndex].VortexYear(r, y);
        }

        /// <summary>
        /// v10Project.sortsumfile
        /// 
        /// Reorganizes the contents of the summary output file(s), keeping the standard labels together, and reorganizing
        /// hits in scenario order.  Essentially groups by sceanario name.
        /// </summary>
        /// <param name="sumfiletmpname"></param>
        /// <param name="sumfilename"></param>
        /// <returns></returns>
        public bool sortsumfile(string sumfiletmpname, string sumfilename)
        {
            string sline;
            List<string> sl = new List<string>();

            using (StreamWriter swr = new StreamWriter(sumfilename))  //will overwrite if exists;  normal output of v10 for multiple runs
            {
                using (StreamReader sr = new StreamReader(sumfiletmpname)) //load use these internally, and destroy after copying to sumfile.
                {
                    while ((sline = sr.ReadLine()) != null)
                    {
                        if (sline.Trim() == "") continue;
                        // Header lines and "(Base)" lines are written at once in file order, ahead
                        // of all sorted scenario lines.
                        if (sline.Trim().StartsWith("Scenario;")) swr.WriteLine(sline);     //Write header lines
                        else if (sline.Trim().Contains("(Base)")) swr.WriteLine(sline);     //write scenario base lines (in original scenario order, not necessarily this)
                        else sl.Add(sline);                                                 //store all the rest.
                    }
                    sr.Close();
                }
                //then sort all the rest of the output from all threads to summary by actual scenario.
                for (int i = 0; i < scenarioNames.Count; i++)
                {
                    string scarg = scenarioNames[i] + ";";
                    for (int k = 0; k < sl.Count; k++)
                    {
                        // A null entry is treated as the end of the stored lines.
                        if (sl[k] == null) break;
                        if (sl[k].Trim().StartsWith(scarg)) swr.WriteLine(sl[k]);        //write scenario outputs
                    }
                }
                swr.Close();
            }
            return true;
        }

        /************************* START OF METAPOPVVV DLL THINGS ************************/
        /// <summary>
        /// Write crisp description on what problem encountered
        /// </summary>
        /// <returns></returns>
        private bool MMVortexError()
        {
            // The message shown is never empty, and the error state is reset to "OK" after it is
            // shown.
            if (v10Error == "OK") v10Error = "Unspecified error";
            MessageBox.Show(v10Error, "Vortex error");
            v10Error = "OK";
            return false;
        }

        /// <summary>
        /// Binds the scenario used by the DLL calls below; sc must be a valid index, since this
        /// call is outside the try block.
        /// </summary>
        public bool Initialize(string filename, int sc, int ttimesteps, int runs)
        {
            rtGraphs = false;
            MMscenario = scenes[sc];
            if (v10Error == "OK")
            {
                try
                {
                    MMscenario.nYears = ttimesteps;
                    MMscenario.nRuns = runs;
                    MMscenario.setScenario();
                }
                catch { if (v10Error == "OK") v10Error = "Error in Initialize"; }
            }
            // Returns true when there is no error; otherwise the error is shown, cleared, and
            // false is returned.
            return v10Error == "OK" || MMVortexError();
        }
        public bool MMVortexYear0(MMMCore.MDataSet MData, int startingPopIndex, int r)
        {
            // Run r == 0 starts the scenario once before its first year 0.
            if (r == 0 && !MMscenario.startScenario()) return MMVortexError();
            if (!MMscenario.VortexYear0(r)) return MMVortexError();
            if (!MMscenario.mapMMVarsYear0(MData, startingPopIndex)) return MMVortexError();
            return (MMscenario.MMbreakout(MData, startingPopIndex)) || MMVortexError();            
        }
        public bool Simulate(MMMCore.MDataSet MData, int startingPopIndex, int r, int y)
        {
            if (!MMscenario.MMreadback(MData, startingPopIndex)) return MMVortexError();
            // The host's year y is run as year y + 1, and LastYear fires when that reaches nYears.
            if (!MMscenario.VortexYear(r, y + 1)) return MMVortexError();
            if (y + 1 == MMscenario.nYears && !MMscenario.LastYear()) return MMVortexError();
            return (MMscenario.MMbreakout(MData, startingPopIndex)) || MMVortexError();            
        }
        public bool CloseDLL()
        {
            if (!MMscenario.report()) return MMVortexError();
            return (MMscenario.closeFiles()) || MMVortexError();
        }
        /************************* END OF METAPOPVVV DLL THINGS ************************/

    }

}
