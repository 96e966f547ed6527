using System;
using System.IO;
using System.Collections.Generic;


namespace vortex10lib
{
	public partial class Scenario
	{
        struct FieldPlace
		{
			public int GAN;
			public int Dam;
			public int Sire;
			public int Age;
			public int BDate;
			public int DDate;
			public int Sex;
			public int Selected;
			public int Population;
			public int Alive;
            public List<int> ISv; //may need to fix this to index isvars with index in isfuncs
            public int alleles;
            public int mtDNA;
        }

         public bool detWrite()
        {
            // These run modes produce no deterministic output, which counts as success.
            if (ST | isSTbase | isAM) return true;
            try
            {
                DetFile = outfile + ".det";
                // This truncates any existing .det file before each population's results are
                // written.
                using (StreamWriter c = new StreamWriter(DetFile, false))
                {
                    c.WriteLine("Deterministic projections assume no stochastic fluctuations, no inbreeding depression, no limitation of mates, no harvest, and no supplementation.");
                    c.WriteLine();
                    c.WriteLine("Scenario: " + name);
                    c.WriteLine();
                    c.Close();
                }

                foreach (Population p in pops)
                {
                    // This rebuilds deterministic state for all populations on every pass.
                    if (!updateDetInitN()) return false;
                    if (!p.det.detWrite()) return false;
                }
            }

            catch
            {
                // An earlier, more specific error message is kept.
                if (vpj.v10Error == "OK")
                    vpj.v10Error = "Error writing Deterministic results to .det file";

                return false;

            }
            return true;
        }
        public bool updateDetInitN()
        {//This could be recalled when N0 values are changed.
            // Scenario and population variables are reset before each Determin is built from the
            // current N0 and age counts.
            fill0SCvars();
            resetDefaultVars();
            foreach (Population p in pops)
            {
                p.fill0PopVars();
                p.det = new Determin(p);
              if (SAD) if (!p.det.iSAD(p.N0func, p.m0, p.f0)) return false;
            }
            
            return true;
        }

        /// <summary>
        /// Sets the header error message and returns false, so callers can return it directly.
        /// </summary>
        private bool readStudError()
        {
            vpj.v10Error = "Error in Studbook file headers";
            return false;
        }

        public bool readFieldPlaces(string fldText)
        {
            fieldplace.GAN = -1;
            fieldplace.Dam = -1;
            fieldplace.Sire = -1;
            fieldplace.Age = -1;
            fieldplace.BDate = -1;
            fieldplace.DDate = -1;
            fieldplace.Sex = -1;
            fieldplace.Selected = -1;
            fieldplace.Population = -1;
            fieldplace.Alive = -1;
            fieldplace.ISv = new List<int>();
            // One slot per IS state; -1 means the file has no column for it.
            for (int i = 0; i < istates; i++) fieldplace.ISv.Add(-1);
            fieldplace.alleles = -1;
            fieldplace.mtDNA = -1;
            studAlleles = 0;
            studmt = false;
            // The header is uppercased, so names match case-insensitively. For each field the
            // first matching column wins, except IS columns, where later matches overwrite.
            string[] flds = fldText.ToUpper().Split(cdelims);
            for (int i = 0; i < flds.Length; i++)
            {
                string fld = flds[i].Trim();
                if (fld == "VV2") //all variable loci are two alleles, read 2 allele pairs
                {
                   if (fieldplace.alleles < 0) fieldplace.alleles = i;
                   studAlleles = 1;
                }
                else if (fld.StartsWith("VV")) // vv5 means five alleles
                {
                    // "VVn" gives n-1 loci, matching VV2 giving 1. Only VV2 records where the
                    // allele columns start.
                    studAlleles = -1 + Convert.ToInt32(fld.Substring(2));
                }
                else if (fld.StartsWith("MT"))
                {
                    if (fieldplace.mtDNA < 0) fieldplace.mtDNA = i;
                    studmt = true;
                }
                else switch (fld)
                {
                    case "GAN":
                    case "ID":
                    case "STUD_ID":
                    case "#ID":
                    case "# ID":
                    case "UNIQUEID":
                    
                        if (fieldplace.GAN < 0) fieldplace.GAN = i;
                        break;
                    case "DAM":
                    case "DAMID":
                    case "DAMGAN":
                    case "DAM_ID":
                        if (fieldplace.Dam < 0) fieldplace.Dam = i;
                        break;
                    case "SIRE":
                    case "SIREID":
                    case "SIRE_ID":
                    case "SIREGAN":
                        if (fieldplace.Sire < 0) fieldplace.Sire = i;
                        break;
                    case "DEAD":
                    case "ALIVE":
                    case "LIVING":
                        if (fieldplace.Alive < 0) fieldplace.Alive = i;
                        break;
                    case "BDATE":
                    case "DOB":
                    case "BIRTHDATE":
                        if (fieldplace.BDate < 0) fieldplace.BDate = i;
                        break;
                    case "DDATE":
                    case "DOD":
                    case "DEATHDATE":
                        if (fieldplace.DDate < 0) fieldplace.DDate = i;
                        break;
                    case "SEX":
                        if (fieldplace.Sex < 0) fieldplace.Sex = i;
                        break;
                    case "SELECTED":
                        if (fieldplace.Selected < 0) fieldplace.Selected = i;
                        break;
                    case "AGE":
                        if (fieldplace.Age < 0) fieldplace.Age = i;
                        break;
                    case "POPULATION":
                    case "POP":
                        if (fieldplace.Population < 0) fieldplace.Population = i;
                        break;
                    case "UDF":
                    case "UDFS":
                    case "ISVARS":
                        for (int j = 0; j < readivar; j++) {
                            fieldplace.ISv[j] = i+j;
                        }
                        break;
                    default:
                        for (int j = 0; j < istates; j++)
                        {
                            // IS columns are matched by "IS" plus a 1-based number, or by the
                            // state's label.
                            if (fld == "IS" + (j + 1).ToString() ||
                                fld == isfuncs[j].Label)
                                fieldplace.ISv[j] = i;
                        }
                        // else do nothing
                        break;
                }
            }
            // ID, dam, alive and sex columns are required; a missing sire column is allowed.
            if (fieldplace.GAN < 0 || fieldplace.Dam < 0 ||
                fieldplace.Alive < 0 || fieldplace.Sex < 0) return false;
            // Locus arrays have nnloci slots filled from index 1, so at most nnloci-1 loci can be
            // read.
            if (studAlleles >= nnloci) studAlleles = nnloci - 1;

            return true;
        }
        #region readstud
        private bool readStudfile(string filename)
        {
            return readStudfile(filename, null);
        }
        
        private bool readStudfile(string filename, int p)
        {
            // An index beyond the populations is read as "no target population", so the population
            // comes from the file or defaults to 0. A negative index is an error.
            if (p >= nPops) return readStudfile(filename, null);
            if (p < 0)
            {
                vpj.v10Error = "Invalid population code for reading studbook file";
                return false;
            }
            return readStudfile(filename, pops[p]);
        }
        private bool readStudfile(string filename, Population pop)
        {
            
            StreamReader studin;
            List<string> iGAN, imates;
            DateTime today;
            if (!useStudbook) return false;
            if (useStudKinships)
            {
                // The kinship file shares the studbook's base name, with a .kin extension.
                int i=filename.LastIndexOf('.');
                studKinFile = filename.Remove(i) + ".kin";
                if (!readStudKins(studKinFile)) 
                    return false;
            }


            int p = 0;
            if (pop != null) p = pop.popIndx;
            iGAN = new List<string>();
            imates = new List<string>();
           
            today = System.DateTime.Today;
            string rec;
            string sGAN;
            string sDam;
            string sSire;
		    Sex sSex;
            int Age;
            bool Alive;
            string[] recs;
            string BDate;
            DateTime dBdate;
            TimeSpan tBdate;
            // A ".ped" name selects the CMS layout: three fixed header lines and a fixed column
            // order.
            bool cms = filename.ToLower().Contains(".ped");    //CMS Father/Mother/Sex Animal/Date of Birth
            
            if (!File.Exists(filename))
            {
                // A name not found as given is retried relative to the project path.
                filename = vpj.vpath + "/" + filename;
                if(!File.Exists(filename))
                {
                    if (vpj.v10Error == "OK") vpj.v10Error = "Cannot find studbook file";
                    return false;
                }
            }
            try
            {
                // n1 marks where this file's records start in studAnimals.
                int n1 = studAnimals.Count;
                using (studin = new StreamReader(filename))
                {
                   

                    // readivar consecutive UDF columns are written into ISv, which has only
                    // istates slots.
                    if (readivar > istates) readivar = istates;
                    if(cms)
                    {
                        rec = studin.ReadLine();    //header row
                        if (rec == null)
                            return readStudError();
                        rec = studin.ReadLine();    //blank line
                        if (rec == null)
                            return readStudError();
                        rec = studin.ReadLine();    //column header line
                        if (rec == null)
                            return readStudError();
                        // With several populations and no target, a Population column is expected.
                        // It shifts the IS columns by one.
                        if (nPops > 1 && pop == null)
                            readFieldPlaces("GAN;Sire;Dam;Sex;Selected;Dead;BirthDate;DeathDate;Population;ISvars");
                        else
                            readFieldPlaces("GAN;Sire;Dam;Sex;Selected;Dead;BirthDate;DeathDate;ISvars");
                        //ISvars should be inserted later if some are the specified number (istates).    But, we can overwrite that 
                        //with specified fields.  Note that ISvars should be loaded into istates fields starting at the next field
                    }
                    #region ReadFieldPlaces
                    else  //read field places
                    {

                        // Blank lines and lines starting with *, # or $ are skipped until a line
                        // starting with an ID keyword. End of file before that line is a header
                        // error.
                        do
                        {
                            rec = studin.ReadLine();
                            if (rec == null)
                                return readStudError();
                            rec = rec.ToUpper().Trim();
                            // The header test runs before the loop condition, so a "#ID" header is
                            // taken rather than skipped as a comment.
                            if (rec.StartsWith("ID") ||   //old vortex
                                rec.StartsWith("#ID") ||
                                rec.StartsWith("# ID") ||
                                rec.StartsWith("GAN") ||  //pin pedigree file
                                rec.StartsWith("UNIQUEID") || //new vortex
                                rec.StartsWith("STUD_ID"))
                            {
                                readFieldPlaces(rec);
                                rec = studin.ReadLine();
                                break;
                            }
                        } while (rec == "" || rec[0] == '*' || rec[0] == '#' || rec[0] == '$');
                    } //end ReadFieldPlaces if not cms
                      #endregion ReadFieldPlaces
                    // With one population, any Population column is ignored.
                    if (nPops == 1)
                    {
                        fieldplace.Population = -1;
                        p = 0;
                    }
                    else if (fieldplace.Population < 0 && pop == null) p = 0;


                    // The first IS column defaults to 8, or 9 in CMS files. A mapped IS1 column
                    // overrides this.
                    int isVfield = 8;  // PIN format
                    if (cms) isVfield++;  //1 extra columns in CMS
                    if (fieldplace.ISv.Count > 0 )
                        if (fieldplace.ISv[0] > 0) isVfield = fieldplace.ISv[0];

                    // readMates is a 1-based IS index. The mate column defaults to that offset
                    // from the first IS column, or uses the column mapped to that state by name. A
                    // value of 0 means no mate column.
                    int mateFld = isVfield + readMates - 1;
                    if (readMatesByName && readMates>0)
                    {
                        for (int i = 0; i < istates; i++)
                        {
                            if (readMates == (i + 1) && fieldplace.ISv[i]>0)
                            {
                                mateFld = fieldplace.ISv[i];
                            }
                        }
                    }
                    else mateFld = 0;



                    int[] alleMat = new int[nnloci];
                    int[] allePat = new int[nnloci];
                    int intmt = -1;

                    do
                    {
                        rec = rec.Trim();
                        // Comment and "Iteration" lines are skipped. This data line is not
                        // uppercased, so the "Iteration" test is case-sensitive.
                        if (rec == "" || rec[0] == '#' || rec[0] == '*' ||
                            rec.StartsWith("Iteration") || rec.StartsWith("$Iteration"))
                        {}
                        else
                        {
                            StudAnimal stud;
                            if(cms)
                            {
                                //m or f or null for sex
                                //0 computer chooses with sex ratios.

                                //GAN    Sire    Dam Sex Sel Dd  Birth   Death   Population

                                //0 is female, 1 is male, but f,F,m,M allowed 
                                recs = rec.Split(cdelims);
                                for (int i = 0; i < recs.Length; i++) recs[i]=recs[i].Trim().ToUpper();
                                sGAN = recs[fieldplace.GAN];
                                iGAN.Add(sGAN);
                                sDam = recs[fieldplace.Dam];
                                sSire = recs[fieldplace.Sire];
                                if(recs[fieldplace.Sex] == "0" || recs[fieldplace.Sex][0]=='f' || recs[fieldplace.Sex][0]=='F')
                                    sSex = Sex.Female;
                                else if(recs[fieldplace.Sex] == "1"  || recs[fieldplace.Sex][0]=='m' || recs[fieldplace.Sex][0]=='M')
                                    sSex = Sex.Male;
                                else
                                {
                                    // For unknown sex the default is female. Unless mating is
                                    // hermaphroditic, the animal becomes male with probability
                                    // sexratio/100, evaluated with vars[15] set to the 1-based
                                    // population.
                                    sSex = Sex.Female;
                                    if (mp != MateSystem.Hermaphroditic)
                                    {
                                        fill0SCvars();
                                        resetDefaultVars();
                                        vars[15] = p + 1;
                                        double ms = 0.01 * GetObjVal(sexratio);
                                        double test = newRand.NextDouble();
                                        if (test < ms) sSex = Sex.Male;
                                    }
                                }
                                Alive = true;
                                 //not selected or dead means not alive
                                if (recs[fieldplace.Selected] == "0" || recs[fieldplace.Selected][0]=='F' || recs[fieldplace.Selected][0]=='f')
                                {
                                     Alive=false;
                                }
                                else if(recs[fieldplace.Alive] == "1"  || recs[fieldplace.Alive][0]=='T' || recs[fieldplace.Alive][0]=='t')
                                     Alive=false;
                                
                                BDate = recs[fieldplace.BDate].Trim();
                                // Age is whole years from a yyyymmdd birth date. For example, 3652
                                // days gives 3652/365.25 = 9.998, truncated to 9. Dead animals and
                                // dates shorter than 8 characters get age 0.
                                if (!Alive || BDate.Length<8) Age = 0;
                                else
                                {
                                    dBdate = DateTime.Parse(BDate.Substring(0, 4) + "-" + BDate.Substring(4, 2) + "-" + BDate.Substring(6, 2));
                                    tBdate = today - dBdate;
                                    Age = tBdate.Days;
                                    Age = (int)(Age /365.25);
                                }

                                if (fieldplace.Population >= 0)
                                {
                                    // Population codes are 1-based in the file.
                                    int pc = -1 + Convert.ToInt32(recs[fieldplace.Population]);
                                    if (pc < 0 || pc >= nPops)
                                    {
                                        vpj.v10Error = "Invalid population code " + recs[fieldplace.Population] + " in studbook file";
                                        return false;
                                    }

                                    p = pc;
                                }
                                else if (pop == null)
                                {
                                    pop = pops[0];
                                }
                            }
                            else
                            {
                                recs = rec.Split(cdelims);
                                for (int i = 0; i < recs.Length; i++)
                                    recs[i] = recs[i].Trim().ToUpper();

                                Alive = true;
                                if (fieldplace.Selected > 0)
                                {
                                    string selected = recs[fieldplace.Selected];
                                    if (selected == "0" || selected == "" || selected[0] == 'F' || selected[0] == 'f')
                                    {
                                        Alive = false;
                                    }
                                }
                                if (fieldplace.Alive > 0)
                                {
                                    string alive = recs[fieldplace.Alive];
                                    if (alive == "0" || alive == "" || alive[0] == 'F' || alive[0] == 'f')
                                    {
                                        Alive = false;
                                    }
                                }

                                if (fieldplace.Population >= 0)
                                {
                                    int pc = -1;
                                    try
                                    {
                                        // The population may be given as a 1-based number or,
                                        // failing that, as a population name compared
                                        // case-insensitively.
                                        pc = -1 + Convert.ToInt32(recs[fieldplace.Population]);
                                    }
                                    catch
                                    {
                                        pc = -1;
                                        for (int j = 0; j < nPops; j++)
                                        {
                                            if (recs[fieldplace.Population].Trim().ToUpper() == pops[j].name.ToUpper())
                                            {
                                                pc = j;
                                                break;
                                            }
                                        }

                                    }
                                    if (pc < 0 || pc >= nPops)
                                    {
                                        // An invalid population code is an error only for living
                                        // animals; dead ones are placed in population 0.
                                        if (Alive)
                                        {
                                            vpj.v10Error = "Invalid population code " + recs[fieldplace.Population] + " in studbook file";
                                            return false;
                                        }
                                        else pc = 0; //this isn't used but it's not invalid
                                    }
                                    p = pc;
                                }
                                else if (pop == null)
                                {
                                    p = 0;
                                }



                                sGAN = recs[fieldplace.GAN];
                                if (sGAN == "")
                                {
                                    vpj.v10Error = "Missing ID in studbook file";
                                    return false;
                                }
                                iGAN.Add(sGAN);

                                sDam = "";
                                sSire = "";

                                Age = 0;
                                if (fieldplace.Dam > 0)
                                    sDam = recs[fieldplace.Dam];

                                if (fieldplace.Sire > 0)
                                    sSire = recs[fieldplace.Sire];


                                string s;
                                s = recs[fieldplace.Sex];
                                // In this layout "1" or F means female and "0" or M means male,
                                // the reverse of the CMS coding above. An empty or other value
                                // falls through to the random choice below.
                                if (s != "" && (s == "1" || s[0] == 'f' || s[0] == 'F'))
                                {
                                    sSex = Sex.Female;
                                }
                                else if (s != "" && (s == "0" || s[0] == 'm' || s[0] == 'M'))
                                {
                                    sSex = Sex.Male;
                                }
                                else
                                {
                                    sSex = Sex.Female;

                                    if (mp != MateSystem.Hermaphroditic)
                                    {
                                        fill0SCvars();
                                        resetDefaultVars();
                                        vars[15] = p + 1;
                                        double ms = 0.01 * GetObjVal(sexratio);
                                        double test = newRand.NextDouble();
                                        if (test < ms) sSex = Sex.Male;
                                    }
                                }

                                // A non-numeric age throws and ends in the read-failed catch.
                                if (fieldplace.Age > 0)
                                {
                                    Age = Convert.ToInt32(recs[fieldplace.Age]);
                                }
                                if (Age < 0) Age = 0;

                                if (fieldplace.alleles > 0)
                                {
                                    
                                    // Each locus uses two adjacent columns, maternal then
                                    // paternal, starting at the allele column. Values are 1-based
                                    // in the file and stored 0-based at locus j+1. New alleles are
                                    // created until the index exists. For example, an allele
                                    // column of 10 means locus j=1 reads columns 12 and 13.
                                    for (int j = 0; j < studAlleles; j++)
                                    { 
                                        int k = j * 2 + fieldplace.alleles;
                                        int ai = Convert.ToInt32(recs[k]) - 1;
                                        
                                        while (nalleles[j + 1] <= ai) newallele(j + 1);
                                        alleMat[j + 1] = ai;
                                        ai = Convert.ToInt32(recs[1 + k]) - 1;
  
                                        while (nalleles[j + 1] <= ai) newallele(j + 1);
                                        allePat[j + 1] = ai;
                                    }
                                }
                                if(fieldplace.mtDNA>0)
                                {
                                    // mtDNA is held as locus nloci, also 1-based in the file.
                                    intmt = Convert.ToInt32(recs[fieldplace.mtDNA])  - 1;
                                    while (nalleles[nloci]<=intmt) newallele(nloci);
                                }
                            }
                            // The f0/m0 arrays are indexed 0..maxage when living animals are
                            // counted, so anything older must be treated as dead.
                            if (Alive && Age > maxage) Alive = false;

                            stud = new StudAnimal(null);
                            // The StudAnimal constructor reports problems through v10Error.
                            if (vpj.v10Error != "OK") return false;

                            bool damUk = false;
							bool damWild = false;
							bool sireUk = false;
							bool sireWild = false;

							// Each unknown parent lowers known by 0.5.
							if (sDam == "" || sDam == "UNK" || sDam == "UNKNOWN" || sDam == "UND")
							{
                                stud.known -= 0.5;
                                damUk = true;
							}
							else if (sDam == "WILD")
							{
								damWild = true;
							}
							if (sSire == "" || sSire == "UNK" || sSire == "UNKNOWN" || sSire == "UND")
							{
                                stud.known -= 0.5;
                                sireUk = true;
							}
							else if (sSire == "WILD")
							{
								sireWild = true;
							}

							// When exactly one parent is missing or wild, a placeholder founder of
							// the missing sex is added, so the known parent is kept. The known
							// parent is also queued as a mate ID.
							if ((damUk | damWild) != (sireUk | sireWild))
							{
								if (sireUk | sireWild)
								{
									sSire = createFounder(sDam, sireWild, Sex.Male, p);
                                    if (istates > 0 && readMatesByName &&  readMates > 0) imates.Add(sDam);
								}
								else
								{

									sDam = createFounder(sSire, damWild, Sex.Female, p);
                                    if (istates > 0 && readMatesByName && readMates > 0) imates.Add(sSire);
								}
							}


							// After the step above, this applies when both parents are unknown or
							// wild, or when either is "0". A "0" parent is not caught above, so it
							// also discards the other parent. Both become WILD and the animal is
							// made a founder.
							if (sDam == "" || sDam == "WILD" || sDam == "0" || sDam == "UNK" || sDam == "UNKNOWN" ||
								sSire == "" || sSire == "WILD" || sSire == "UNK" || sSire == "UNKNOWN" || sSire == "0" || 
									sSire == "UND" || sDam == "UND")
							{
								sDam = "WILD";
								sSire = "WILD";
							}
                            stud.popn = p;
                            stud.sex = sSex;
                            stud.age = Age;
                            stud.sID = sGAN;
                            stud.sDam = sDam;
                            stud.sSire = sSire;
                            stud.alive = Alive;
                            stud.isstates = new List<double>();
                            for (int i = 0; i < istates; i++) stud.isstates.Add(-1);
                            if(studAlleles>0)
                            {
                                // Index 0 of loci is not filled from the file.
                                stud.loci = new StudAnimal.locus[nnloci];  
                                for (int j = 0; j < studAlleles; j++)
                                {
                                    stud.loci[j + 1].mAllele= alleMat[j + 1];
                                    stud.loci[j + 1].pAllele = allePat[j + 1];

                                }
                            }
                            if(studmt) stud.mtDNA = intmt;

                            studAnimals.Add(stud);
                            if(istates>0)
                            {
                                if (readMatesByName && readMates > 0)
                                {
                                    if (mateFld > 0 && mateFld<recs.Length)
                                    {
                                        imates.Add(recs[mateFld]);
                                    }
                                    else imates.Add("None");
                                }


                                for (int i = 0; i < istates; i++)
                                {
                                    // The mate column holds an ID, not a number, so it is not
                                    // parsed as a state value.
                                    if (fieldplace.ISv[i]!= mateFld)
                                    {
                                        if (fieldplace.ISv[i] > 0 && fieldplace.ISv[i] < recs.Length)
                                        {
                                            stud.isstates[i] = Convert.ToDouble(recs[fieldplace.ISv[i]]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    while ((rec = studin.ReadLine()) != null);
                    studin.Close();
                }
                // Mate IDs are resolved to the 1-based position of that ID among records read from
                // this file, or -1 if none. Only animals added by this read, from n1 on, are
                // touched.
                if (readMatesByName && readMates > 0)
                {
                    for (int i = n1; i < studAnimals.Count; i++)
                    {
                        var stud = studAnimals[i];
                        stud.isstates[readMates - 1] = -1;
                        if (imates[i] != "-1" || imates[i] == "None")
                        {
                            int j = 0;
                            for (; j < iGAN.Count; j++) if (imates[i] == iGAN[j]) break;
                            if (j < iGAN.Count)
                            {
                                stud.isstates[readMates - 1] = j + 1;
                            }
                        }
                    }
                }
            }
            catch
            {
                // An earlier, more specific error message is kept.
                if (vpj.v10Error == "OK")
                    vpj.v10Error = "Studbook File Read Failed";
                return false;
            }
            return true;
        }

        private string createFounder(string mate, bool wild, Sex sx, int pindex)
		{
			StudAnimal stud = new StudAnimal(null);
			stud.sDam = "WILD";
			stud.sSire = "WILD";
			// The placeholder has WILD parents and is never alive. Its known value is 1 only when
			// the missing parent was marked WILD.
			if (wild) stud.known = 1;
			else stud.known = 0;
			stud.popn = pindex;
			stud.sex = sx;
			// Every call appends a new placeholder, even for the same mate. Lookup by ID in
			// findMaPa takes the first match.
			stud.sID = "MateOf" + mate;
			stud.alive = false;
            stud.isstates = new List<double>();
            for (int i = 0; i < istates; i++) stud.isstates.Add(-1);
			studAnimals.Add(stud);
			return stud.sID;
        }
		
		private bool findParents()
		{
			studAnims = new List<Animal>();
			
			try 
			{
				if(useStudKinships)
				{
					// studndx maps kinship-file rows to Animal indices, with -1 for rows whose
					// animal is not created yet.
					studndx = new int[studkinID.Count];
					for (int i=0; i<studkinID.Count; i++)
					{
						studndx[i]=-1;
					}
				}
				for(int i=0; i<studAnimals.Count; i++)
				{
					StudAnimal stud=studAnimals[i];
					// ndx < 0 means no Animal exists yet for this record. findMaPa may already
					// have created it while building a child.
					if(stud.ndx < 0)
					{
						if(stud.sDam==null || stud.sDam == "WILD" ||
							stud.sSire== null || stud.sSire == "WILD")
						{
							double ik = -1;
							// known comes from the unknown-parent deductions; below 0.99 it maps
							// to ik = known - 2. For example, 0.5 gives -1.5. Otherwise ik stays
							// -1.
							if (stud.known <.99) ik = -2 + stud.known;
							Animal An;
							An = new Animal(pops[stud.popn], null, null,
                                stud.sex, stud.age, ik);
							An.alive = stud.alive;
                            An.known = stud.known;
                            for (int j = 0; j < istates; j++) 
                            {
                                if (stud.isstates[j] != -1) {
                                    An.isstates[j] = stud.isstates[j];
                                }
                            }
                            if (iflag)
							{
								if (!An.calcKinships(false)) return false;
							}

							if(useStudKinships)
							{
								int package;
								if((package = studkinID.IndexOf(stud.sID))>=0)
								{
									studndx[package]=An.ndx;
									for(int j=0; j<studkinID.Count; j++)
									{
										int k=studndx[j];
										// Only kinships with animals already created are copied.
										if(k>-1 && studkin[j, package]>-1)
											An.kinships[k]=studkin[j, package];
									}
                                    // The worked arithmetic is that a stored self-kinship of 60000
                                    // gives inb = 0.00002*60000 - 1 = 0.2.
                                    An.inb = 0.00002 * An.kinships[An.ndx] - 1.0;
								}
							}
							for(int j=1; j<=studAlleles; j++)
							{
								An.loci[j].mAllele = stud.loci[j].mAllele;
								An.loci[j].pAllele = stud.loci[j].pAllele;
							}
                            if (studmt) An.mtDNA = stud.mtDNA;
                            studAnims.Add(An);
							stud.ndx = (studAnims.Count - 1);
						}
						else
						{
							if(!findMaPa(stud)) return false;
						}
					}
				}
				
			} 
			catch
			{
				return false;
			}
			return true;
		}

        private bool findMaPa(StudAnimal stud)
        {
            Animal dam = null;
            Animal sire = null;
			

            try 
			{
				if (stud.sDam != "WILD") 
				{ 
					for(int i=0;i<studAnimals.Count;i++)
					{
						StudAnimal parnt=studAnimals[i];
						if(stud.sDam == parnt.sID)
						{
							// The parent is built first, recursively, so its ndx is valid for the
							// lookup on the next line.
							if(parnt.ndx < 0) findMaPa(parnt);
							dam=studAnims[parnt.ndx];
							// This counts living offspring younger than |DepKids| on the dam's
							// first IS state. With DepKids = -2, ages 0 and 1 count.
							if ((DepKids > stud.age || -DepKids > stud.age) && stud.alive)
                                dam.isstates[0]++;
							break;
						}
					}
				}
				if (stud.sSire != "WILD") 
				{ 
					for(int i=0;i<studAnimals.Count;i++)
					{
						StudAnimal parnt=studAnimals[i];
						if(stud.sSire == parnt.sID)
						{
							if(parnt.ndx < 0) findMaPa(parnt);
							sire=studAnims[parnt.ndx];
							break;
						}
					}
				}
				// A single resolved parent is dropped, so the animal gets no parents. The
				// exception is a sire of "CLONE", which keeps the dam alone.
				if (sire==null && dam != null && (stud.sSire != "CLONE"))dam=null;
                if (dam == null && sire != null) sire = null;
				
				double ik = -1;
				if (stud.known < 0.99) ik = -2 + stud.known;
				Animal An = new Animal(pops[stud.popn], sire, dam, 
                    stud.sex, stud.age, ik);
                // The Animal constructor reports problems through v10Error.
                if(vpj.v10Error != "OK") return false;

				An.alive = stud.alive;
                for (int i = 0; i < istates; i++)
                {
                    if (stud.isstates[i] != -1) An.isstates[i] = stud.isstates[i];
                }


                if (iflag) 
				{
					if (!An.calcKinships(false)) return false;
				}
				if(useStudKinships)
				{
					int package;
					if((package = studkinID.IndexOf(stud.sID))>=0)
					{
						studndx[package]=An.ndx;
						for(int j=0; j<studkinID.Count; j++)
						{
							int k=studndx[j];
							if(k>-1 && studkin[j, package]>-100000)
								An.kinships[k]=studkin[j, package];
						}
                        An.inb = 0.00002 * An.kinships[An.ndx] - 1.0;
                    }
				}
				for(int j=1; j<=studAlleles; j++)
				{
					An.loci[j].mAllele = stud.loci[j].mAllele;
					An.loci[j].pAllele = stud.loci[j].pAllele;
				}
                if (studmt) An.mtDNA = stud.mtDNA;
                studAnims.Add(An);
				stud.ndx = (studAnims.Count-1);
				
            }
            catch
            {
                return false;
            }
            return true;
        }
		#endregion readstud
		private bool finishStudbookRead()
		{
			try
			{
				
				if(!findParents()) 
				{
					if(vpj.v10Error=="OK")
						vpj.v10Error="StudbookFileReadFailed; could not find all parents";
					return false;
				}
                if (readMates > 0)
                {
                    foreach (var stud in studAnimals)
                    {
                        // This converts the stored 1-based record position into the matching
                        // Animal's ndx + 1.
                        int i = (int)stud.isstates[readMates - 1];
                        if (i > 0 && studAnimals.Count > i - 1)
                        {
                            studAnims[stud.ndx].isstates[readMates - 1] = studAnimals[i - 1].ndx + 1;
                        }
                    }

                }

                studAnimals=new List<StudAnimal>();


				foreach(Population pop1 in pops)
                {
                    if(useStudbook)
                    {
                        // Age counts are rebuilt only from the living studbook animals below.
                        for(int i =0; i <=maxage; i++)
                        {
                            pop1.f0[i]=0;
                            pop1.m0[i]=0;
                        }
                    }
                }
				
				for(int i=0; i<studAnims.Count; i++)
				{
					Animal anckid=studAnims[i];
					if(!anckid.alive) anckid.death();

					else
					{
						if(anckid.sex == Sex.Male) anckid.Pop.m0[anckid.age]+=1;
						else anckid.Pop.f0[anckid.age]+=1;
						// Individual variables are filled before InitState is evaluated, so the
						// initial state reflects this animal.
						anckid.fillIndivVars();
                        for (int j = 0; j < istates; j++)
                        {
                            // States with no file column, or left at -1, get InitState. When mates
                            // are read by name, the mate state is kept.
                            if (!readMatesByName || j!=readMates -1)
                            {
                                if (fieldplace.ISv[j] == -1
                                    || anckid.isstates[j] == -1)
                                {
                                    isvars[j] = GetObjVal(isfuncs[j].InitState);
                                    anckid.isstates[j] = isvars[j];
                                }
                            }
                        }
                    }
					
					// studAnimals is rebuilt from the created Animals, in creation order.
					StudAnimal stnck=new StudAnimal(anckid);
					
					studAnimals.Add(stnck);
				}
				
				studAnims.Clear();
			}
			
			catch
			{
				if(vpj.v10Error=="OK")
					vpj.v10Error="StudbookFileReadFailed";
				return false;
			}
			return true;
		}
    }
}
