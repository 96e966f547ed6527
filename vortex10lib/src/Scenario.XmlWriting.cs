/*
 * Builds the XML record of one scenario's parameters and adds it to a caller-supplied XmlDocument
 * as a single "Scenario" element under a given parent node. The values are grouped into child
 * sections: notes, run settings, model steps, species description, state variables, default
 * variable values, dispersal (only when there is more than one population), reproductive system,
 * age-distribution mode, translocation options, genetic management, and one block of rates for
 * each population. Most values are written as element text through ToString, and optional values
 * that are null are simply left out. Scenario-level sections carry a one-based "scenario"
 * attribute and per-population sections carry a one-based "pop" attribute. Any exception during
 * the build ends the method with false and records a message in vpj.v10Error.
 */
using C1.Win.C1Chart;
using System.Xml;

namespace vortex10lib
{
    public partial class Scenario
    {
        /// <summary>
        /// Adds a Scenario element to nTop, which must belong to doc because nodes are created from
        /// doc and appended under nTop. The Scenario element is attached to nTop before any of its
        /// children are built, and nothing removes it if a later step throws. A failure therefore
        /// leaves a partly built Scenario element in the document even though the method returns
        /// false. The method also changes each population's MKstatic flag as a side effect of
        /// saving.
        /// </summary>
        public bool SaveXMLScenario(XmlDocument doc, XmlElement nTop)
        {
            try
            {
                // The scenario attribute holds the stored index plus one, so a scIndex of 2 is
                // written as scenario="3". The same string is reused for every scenario-level
                // section so a reader can match those sections to this scenario.
                int xscen = scIndex + 1;
                string xvalue = xscen.ToString();
                XmlElement nScen = doc.CreateElement("Scenario");
                nScen.SetAttribute("scenario", xvalue);
                // Appending first means every later section, whether it succeeds or fails, ends up
                // inside a node that is already in the tree.
                nTop.AppendChild(nScen);

                // The general notes are set as the InnerText of Notes before the topic elements
                // are appended. Setting InnerText on an XmlElement replaces all of its children,
                // so this order keeps the topic elements. If InnerText were assigned after them,
                // the topic elements would be removed.
                XmlElement nNotes = doc.CreateElement("Notes");
                nNotes.SetAttribute("scenario", xvalue);
                nNotes.InnerText = notes;
                nScen.AppendChild(nNotes);

                // One variable is reused for every leaf element. Each CreateElement call returns a
                // new node, so reassigning n after an append does not disturb nodes that are
                // already attached.
                XmlElement n;

                // Each topic note becomes its own child of Notes rather than of Scenario, in a
                // fixed order from Scene through Genetics.
                n = doc.CreateElement("Scene");
                n.InnerText = SceneNotes;
                nNotes.AppendChild(n);

                n = doc.CreateElement("Species");
                n.InnerText = SpeciesNotes;
                nNotes.AppendChild(n);

                n = doc.CreateElement("StateVar");
                n.InnerText = StateVarNotes;
                nNotes.AppendChild(n);

                n = doc.CreateElement("Dispersal");
                n.InnerText = DispersalNotes;
                nNotes.AppendChild(n);

                n = doc.CreateElement("ReproSystem");
                n.InnerText = ReproSystemNotes;
                nNotes.AppendChild(n);

                n = doc.CreateElement("ReproRates");
                n.InnerText = ReproRatesNotes;
                nNotes.AppendChild(n);

                n = doc.CreateElement("Mortality");
                n.InnerText = MortalityNotes;
                nNotes.AppendChild(n);

                n = doc.CreateElement("Catastrophe");
                n.InnerText = CatastropheNotes;
                nNotes.AppendChild(n);

                n = doc.CreateElement("MateMonop");
                n.InnerText = MateMonopNotes;
                nNotes.AppendChild(n);

                n = doc.CreateElement("InitN");
                n.InnerText = InitNNotes;
                nNotes.AppendChild(n);

                n = doc.CreateElement("K");
                n.InnerText = KNotes;
                nNotes.AppendChild(n);

                n = doc.CreateElement("Harvest");
                n.InnerText = HarvestNotes;
                nNotes.AppendChild(n);

                n = doc.CreateElement("Supplementation");
                n.InnerText = SupplementationNotes;
                nNotes.AppendChild(n);

                n = doc.CreateElement("Genetics");
                n.InnerText = GeneticsNotes;
                nNotes.AppendChild(n);

                // Run settings come next. Several element names differ from the fields they hold,
                // for example PopBase from popbase, vMacroFile from macroFile, GDinclude from
                // includeExtinctGDTallies and TranslocateRandom from translocateRandomSequence.
                // Code that reads the file back must use the element names shown here, not the
                // field names.
                XmlElement nSettings = doc.CreateElement("Settings");
                nSettings.SetAttribute("scenario", xvalue);
                nScen.AppendChild(nSettings);

                n = doc.CreateElement("Name");
                n.InnerText = name;
                nSettings.AppendChild(n);

                n = doc.CreateElement("ST");
                n.InnerText = ST.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("nRuns");
                n.InnerText = nRuns.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("nYears");
                n.InnerText = nYears.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("YrDays");
                n.InnerText = YrDays.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("ExtDef1Sex");
                n.InnerText = ExtDef1Sex.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("ExtDefFunc");
                n.InnerText = ExtDefFunc.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("ExtDefN");
                // ExtDefN, macroFile, Rfile and undocString are assigned without ToString, unlike
                // the neighbouring values that are converted.
                n.InnerText = ExtDefN;
                nSettings.AppendChild(n);

                n = doc.CreateElement("nPops");
                n.InnerText = nPops.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("PopBase");
                n.InnerText = popbase.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("vMacroFile");
                n.InnerText = macroFile;
                nSettings.AppendChild(n);

                n = doc.CreateElement("Rfile");
                n.InnerText = Rfile;
                nSettings.AppendChild(n);

                n = doc.CreateElement("AnimListFlag");
                n.InnerText = animListFlag.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("fullAnimList");
                n.InnerText = fullAnimList.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("censusRuns");
                n.InnerText = censusRuns.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("outHFlag");
                n.InnerText = outHFlag.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("outGSvars");
                n.InnerText = outGSvars.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("outPSvars");
                n.InnerText = outPSvars.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("GDinclude");
                n.InnerText = includeExtinctGDTallies.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("PSinclude");
                n.InnerText = includeExtinctPSTallies.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("ExcludeLastPop");
                n.InnerText = excludeLastPop.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("delayMort0");
                n.InnerText = delayMort0.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("MKsubset");
                n.InnerText = MKsubset.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("breedPriority");
                n.InnerText = breedPriority.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("HoldingPen");
                n.InnerText = HoldingPen.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("TranslocateRandom");
                n.InnerText = translocateRandomSequence.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("dynamicISupdate");
                n.InnerText = dynamicISupdate.ToString();
                nSettings.AppendChild(n);

                n = doc.CreateElement("UndocumentedOptions");
                n.InnerText = undocString;
                nSettings.AppendChild(n);

                // Writes one Step element per entry in steps, in the collection's order, with its
                // text taken from step.ToString. If steps is empty, ModelSteps is still written,
                // with only its scenario attribute.
                XmlElement nSteps = doc.CreateElement("ModelSteps");
                nSteps.SetAttribute("scenario", xvalue);
                nScen.AppendChild(nSteps);
                foreach (Step step in steps)
                {
                    XmlElement Op = doc.CreateElement("Step");
                    Op.InnerText = step.ToString();
                    nSteps.AppendChild(Op);
                }

                // Inbreeding, lethal, environmental-variation correlation and beta options are
                // written as species-wide values here. The catastrophe list follows as a nested
                // element.
                XmlElement nSpecDescr = doc.CreateElement("SpeciesDescription");
                nSpecDescr.SetAttribute("scenario", xvalue);
                nScen.AppendChild(nSpecDescr);

                n = doc.CreateElement("InbrDepr");
                n.InnerText = InbrDepr.ToString();
                nSpecDescr.AppendChild(n);

                n = doc.CreateElement("LethalEquiv");
                n.InnerText = lethalEquiv.ToString();
                nSpecDescr.AppendChild(n);

                n = doc.CreateElement("PercentLethals");
                n.InnerText = lethals.ToString();
                nSpecDescr.AppendChild(n);

                n = doc.CreateElement("EVldcorrelation");
                n.InnerText = EVldcorrfunc.ToString();
                nSpecDescr.AppendChild(n);

                n = doc.CreateElement("EVcorrelation");
                n.InnerText = evpopcorrfunc.ToString();
                nSpecDescr.AppendChild(n);

                n = doc.CreateElement("useBetaEV");
                n.InnerText = usingBeta.ToString();
                nSpecDescr.AppendChild(n);

                // The scenario-level Catastrophes element is always written, carrying the count in
                // nCats and one CatLabel per catastrophe. The loop reads catlabels[0] through
                // catlabels[ncats-1], so catlabels needs at least ncats entries. The
                // per-population catastrophe blocks further down reuse the same labels by the same
                // index.
                XmlElement nCats = doc.CreateElement("Catastrophes");
                nCats.SetAttribute("nCats", ncats.ToString());
                nSpecDescr.AppendChild(nCats);

                for (int i = 0; i < ncats; i++)
                {
                    n = doc.CreateElement("CatLabel");
                    n.InnerText = catlabels[i];
                    nCats.AppendChild(n);
                }

                // Global and individual state variables are written in full here. Population state
                // variables only get their count here, because their definitions are written
                // inside each population block further down.
                XmlElement nSVs = doc.CreateElement("StateVariables");
                nSVs.SetAttribute("scenario", xvalue);
                nScen.AppendChild(nSVs);

                XmlElement nGSVs = doc.CreateElement("GlobalStateVariables");
                nGSVs.SetAttribute("GSvars", gstates.ToString());
                nSVs.AppendChild(nGSVs);

                // The loop counter is one-based for the var attribute and reads the zero-based
                // list at i - 1. With gstates 2, GSVar var="1" comes from gsfuncs[0] and var="2"
                // from gsfuncs[1]. gsfuncs must hold at least gstates entries.
                for (int i = 1; i <= gstates; i++)
                {
                    statevar vp = gsfuncs[i - 1];
                    XmlElement nGS = doc.CreateElement("GSVar");
                    nGS.SetAttribute("var", i.ToString());
                    nGSVs.AppendChild(nGS);
                    n = doc.CreateElement("Label");
                    n.InnerText = vp.Label.ToString();
                    nGS.AppendChild(n);
                    n = doc.CreateElement("InitState");
                    n.InnerText = vp.InitState.ToString();
                    nGS.AppendChild(n);
                    n = doc.CreateElement("TransState");
                    n.InnerText = vp.TransState.ToString();
                    nGS.AppendChild(n);
                }

                // This element carries only the PSvars count and is given no children in this
                // method.
                XmlElement nPSVs = doc.CreateElement("PopulationStateVariables");
                nPSVs.SetAttribute("PSvars", pstates.ToString());
                nSVs.AppendChild(nPSVs);

                XmlElement nISVs = doc.CreateElement("IndividualStateVariables");
                nISVs.SetAttribute("ISvars", istates.ToString());
                nSVs.AppendChild(nISVs);

                // Individual state variables use the same one-based numbering as the global ones.
                // Each one also gets a BirthState element that the global variables lack.
                for (int i = 1; i <= istates; i++)
                {
                    statevar vp = isfuncs[i - 1];
                    XmlElement nISVar = doc.CreateElement("ISVar");
                    nISVar.SetAttribute("var", i.ToString());
                    nISVs.AppendChild(nISVar);
                    n = doc.CreateElement("Label");
                    n.InnerText = vp.Label.ToString();
                    nISVar.AppendChild(n);
                    n = doc.CreateElement("InitState");
                    n.InnerText = vp.InitState.ToString();
                    nISVar.AppendChild(n);
                    n = doc.CreateElement("BirthState");
                    n.InnerText = vp.BirthState.ToString();
                    nISVar.AppendChild(n);
                    n = doc.CreateElement("TransState");
                    n.InnerText = vp.TransState.ToString();
                    nISVar.AppendChild(n);
                }

                // Each default is stored as attributes rather than element text: Variable holds
                // the name from defaultVars[i] and Value holds defaultVals[i]. The count and the
                // loop bound both come from defaultVars, so defaultVals must be at least as long.
                XmlElement nDefVars = doc.CreateElement("DefaultVarValues");
                nDefVars.SetAttribute("nDefs", defaultVars.Count.ToString());
                nScen.AppendChild(nDefVars);

                for (int i = 0; i < defaultVars.Count; i++)
                {
                    n = doc.CreateElement("DefVarValue");
                    n.SetAttribute("Value", defaultVals[i].ToString());
                    n.SetAttribute("Variable", defaultVars[i]);
                    nDefVars.AppendChild(n);
                }

                // With a single population the whole Dispersal section is omitted, including the
                // rate matrix, so a reader must not expect it in that case.
                if (nPops > 1)
                {
                    XmlElement nDisp = doc.CreateElement("Dispersal");
                    nDisp.SetAttribute("scenario", xvalue);
                    nScen.AppendChild(nDisp);

                    n = doc.CreateElement("LowerDispersalAge");
                    n.InnerText = lmage.ToString();
                    nDisp.AppendChild(n);

                    n = doc.CreateElement("UpperDispersalAge");
                    n.InnerText = umage.ToString();
                    nDisp.AppendChild(n);

                    n = doc.CreateElement("FemaleDispersal");
                    n.InnerText = fdisp.ToString();
                    nDisp.AppendChild(n);

                    n = doc.CreateElement("MaleDispersal");
                    n.InnerText = mdisp.ToString();
                    nDisp.AppendChild(n);

                    // DispersalSurvival is written only when msurvfunc is set. When it is null,
                    // the element is missing rather than empty.
                    if (msurvfunc != null)
                    {
                        n = doc.CreateElement("DispersalSurvival");
                        n.InnerText = msurvfunc.ToString();
                        nDisp.AppendChild(n);
                    }

                    n = doc.CreateElement("DisperseSaturated");
                    n.InnerText = disperseSaturated.ToString();
                    nDisp.AppendChild(n);

                    n = doc.CreateElement("DisperseN");
                    n.InnerText = disperseN.ToString();
                    nDisp.AppendChild(n);

                    n = doc.CreateElement("DispersalModifier");
                    n.InnerText = dispersalModifier.ToString();
                    nDisp.AppendChild(n);

                    // Writes the full nPops by nPops matrix, all destinations for source 1 first,
                    // then source 2, and so on, with one-based source and dest attributes. The
                    // diagonal is included. With nPops 2 the elements come out in the order (1,1),
                    // (1,2), (2,1), (2,2).
                    XmlElement nDR = doc.CreateElement("DispersalRates");
                    nDisp.AppendChild(nDR);

                    for (int i = 0; i < nPops; i++)
                    {
                        int source = i + 1;
                        for (int j = 0; j < nPops; j++)
                        {
                            int dest = j + 1;
                            n = doc.CreateElement("DispRate");
                            n.SetAttribute("source", source.ToString());
                            n.SetAttribute("dest", dest.ToString());
                            // An empty matrix cell is written as the text "0" instead of being
                            // skipped, so every source and destination pair appears exactly once.
                            if (disperse[i, j] != null)
                            {
                                n.InnerText = disperse[i, j].ToString();
                            }
                            else
                            {
                                n.InnerText = "0";
                            }
                            nDR.AppendChild(n);
                        }
                    }

                }

                // The mating-system flags, the first and last breeding ages for each sex, the
                // maximum age and the brood limits are scenario-wide. The per-population brood and
                // mortality tables further down use fba, mba, maxage and maxBroods from here as
                // their loop bounds.
                XmlElement nRepSys = doc.CreateElement("ReproductiveSystem");
                nRepSys.SetAttribute("scenario", xvalue);
                nScen.AppendChild(nRepSys);

                n = doc.CreateElement("Monogamy");
                n.InnerText = Monogamy.ToString();
                nRepSys.AppendChild(n);

                n = doc.CreateElement("Polygamy");
                n.InnerText = Polygamy.ToString();
                nRepSys.AppendChild(n);

                n = doc.CreateElement("LTMonogamy");
                n.InnerText = LTMonogamy.ToString();
                nRepSys.AppendChild(n);

                n = doc.CreateElement("LTPolygamy");
                n.InnerText = LTPolygamy.ToString();
                nRepSys.AppendChild(n);

                n = doc.CreateElement("Hermaphroditic");
                n.InnerText = Hermaphroditic.ToString();
                nRepSys.AppendChild(n);

                n = doc.CreateElement("FemaleBreedingAge");
                n.InnerText = fba.ToString();
                nRepSys.AppendChild(n);

                n = doc.CreateElement("MaleBreedingAge");
                n.InnerText = mba.ToString();
                nRepSys.AppendChild(n);

                n = doc.CreateElement("FemaleLastBreedingAge");
                n.InnerText = fmaxba.ToString();
                nRepSys.AppendChild(n);

                n = doc.CreateElement("MaleLastBreedingAge");
                n.InnerText = mmaxba.ToString();
                nRepSys.AppendChild(n);

                n = doc.CreateElement("MaximumAge");
                n.InnerText = maxage.ToString();
                nRepSys.AppendChild(n);

                n = doc.CreateElement("maxBroods");
                n.InnerText = maxBroods.ToString();
                nRepSys.AppendChild(n);

                n = doc.CreateElement("maxBroodSize");
                n.InnerText = maxLitSize.ToString();
                nRepSys.AppendChild(n);

                n = doc.CreateElement("UseNormal");
                n.InnerText = useNormal.ToString();
                nRepSys.AppendChild(n);

                n = doc.CreateElement("UseFullDistr");
                n.InnerText = useFullDistr.ToString();
                nRepSys.AppendChild(n);

                // SexRatio is omitted when sexratio is null.
                if (sexratio != null)
                {
                    n = doc.CreateElement("SexRatio");
                    n.InnerText = sexratio.ToString();
                    nRepSys.AppendChild(n);
                }

                n = doc.CreateElement("DepOffspring");
                n.InnerText = DepKids.ToString();
                nRepSys.AppendChild(n);

                // The mode text is picked from the first flag that is true, checked in the order
                // SAD, SpecifiedAgeDistrib, PropAgeDistrib. If SAD and PropAgeDistrib are both
                // true, "Stable" is written. If none is true, the element is still appended but
                // with no text.
                XmlElement nSAD = doc.CreateElement("StableAgeDistribution");
                nSAD.SetAttribute("scenario", xvalue);
                if (SAD)
                {
                    nSAD.InnerText = "Stable";
                }
                else if (SpecifiedAgeDistrib)
                {
                    nSAD.InnerText = "Specified";
                }
                else if (PropAgeDistrib)
                {
                    nSAD.InnerText = "Proportional";
                }
                nScen.AppendChild(nSAD);

                // Besides the translocation flag and its optional expressions, this section also
                // holds the ISHarvest flag. Each translocation expression appears only when it is
                // not null.
                XmlElement nIS = doc.CreateElement("TranslocateOption");
                nIS.SetAttribute("scenario", xvalue);
                nScen.AppendChild(nIS);

                n = doc.CreateElement("Translocate");
                n.InnerText = translocateFlag.ToString();
                nIS.AppendChild(n);

                if (translocateSurv != null)
                {
                    n = doc.CreateElement("TranslocationSurvival");
                    n.InnerText = translocateSurv.ToString();
                    nIS.AppendChild(n);
                }
                if (translocateRelSurv != null)
                {
                    n = doc.CreateElement("TranslocationRelSurvival");
                    n.InnerText = translocateRelSurv.ToString();
                    nIS.AppendChild(n);
                }
                if (translocateCriteria != null)
                {
                    n = doc.CreateElement("TranslocationCriteria");
                    n.InnerText = translocateCriteria.ToString();
                    nIS.AppendChild(n);
                }
                if (translocateIf != null)
                {
                    n = doc.CreateElement("TranslocationIf");
                    n.InnerText = translocateIf.ToString();
                    nIS.AppendChild(n);
                }

                n = doc.CreateElement("ISHarvest");
                n.InnerText = ISHarvest.ToString();
                nIS.AppendChild(n);

                // Scenario-wide genetic settings are written here. A separate GeneticManagement
                // element with a pop attribute is written later inside each population block.
                XmlElement nGen = doc.CreateElement("GeneticManagement");
                nGen.SetAttribute("scenario", xvalue);
                nScen.AppendChild(nGen);

                n = doc.CreateElement("ImportStudbook");
                n.InnerText = useStudbook.ToString();
                nGen.AppendChild(n);

                // The studbook and allele-frequency file names are written only when they are set.
                // Their import flags, ImportStudbook and ImportAlleleFreqsFile, are written
                // regardless.
                if (studfile != null)
                {
                    n = doc.CreateElement("StudbookFile");
                    n.InnerText = studfile;
                    nGen.AppendChild(n);
                }

                n = doc.CreateElement("StudbookAppend");
                n.InnerText = studbookAppend.ToString();
                nGen.AppendChild(n);

                n = doc.CreateElement("NeutralLoci");
                n.InnerText = nnloci.ToString();
                nGen.AppendChild(n);

                n = doc.CreateElement("Tally1Locus");
                n.InnerText = tally1locus.ToString();
                nGen.AppendChild(n);

                n = doc.CreateElement("TallyOtherLoci");
                n.InnerText = tallyOtherLoci.ToString();
                nGen.AppendChild(n);

                n = doc.CreateElement("TallyAllLoci");
                n.InnerText = tallyAllLoci.ToString();
                nGen.AppendChild(n);

                n = doc.CreateElement("ImportAlleleFreqsFile");
                n.InnerText = readFreqFile.ToString();
                nGen.AppendChild(n);

                if (afreqfile != null)
                {
                    n = doc.CreateElement("AlleleFreqsFile");
                    n.InnerText = afreqfile;
                    nGen.AppendChild(n);
                }

                n = doc.CreateElement("Freq2Kinships");
                n.InnerText = Freq2Kinships.ToString();
                nGen.AppendChild(n);

                n = doc.CreateElement("OutputGenePop");
                n.InnerText = outGenePop.ToString();
                nGen.AppendChild(n);

                n = doc.CreateElement("OutputAlleleFreqFile");
                n.InnerText = outAlleleFreqs.ToString();
                nGen.AppendChild(n);

                n = doc.CreateElement("mkGD");
                n.InnerText = mkGDflag.ToString();
                nGen.AppendChild(n);

                n = doc.CreateElement("mkGDist");
                n.InnerText = mkdistflag.ToString();
                nGen.AppendChild(n);

                n = doc.CreateElement("MutationLoci");
                n.InnerText = MutationLoci.ToString();
                nGen.AppendChild(n);

                n = doc.CreateElement("MutationRate");
                n.InnerText = MutationRate.ToString();
                nGen.AppendChild(n);

                n = doc.CreateElement("MateTriesIS");
                n.InnerText = matetriesIS.ToString();
                nGen.AppendChild(n);

                // Writes one Population element per population, numbered from 1 in the pop
                // attribute and read from pops[i - 1]. pops must therefore hold at least nPops
                // entries.
                XmlElement nLocalVar = doc.CreateElement("PopulationRates");
                nLocalVar.SetAttribute("scenario", xvalue);
                nScen.AppendChild(nLocalVar);

                for (int i = 1; i <= nPops; i++)
                {
                    XmlElement nPop = doc.CreateElement("Population");
                    nPop.SetAttribute("pop", i.ToString());
                    nLocalVar.AppendChild(nPop);

                    Population pop = pops[i - 1];
                    n = doc.CreateElement("Label");
                    n.InnerText = pop.name;
                    nPop.AppendChild(n);

                    XmlElement nPSV = doc.CreateElement("PopStateVariables");
                    nPSV.SetAttribute("pop", i.ToString());
                    nPop.AppendChild(nPSV);

                    // The loop bound is the scenario-wide pstates count, but the values come from
                    // each population's own psfuncs list. Every population must therefore hold at
                    // least pstates entries.
                    for (int j = 1; j <= pstates; j++)
                    {
                        statevar vp = pop.psfuncs[j - 1];
                        XmlElement nPS = doc.CreateElement("PSVar");
                        nPS.SetAttribute("var", j.ToString());
                        nPSV.AppendChild(nPS);
                        n = doc.CreateElement("Label");
                        n.InnerText = vp.Label.ToString();
                        nPS.AppendChild(n);
                        n = doc.CreateElement("InitState");
                        n.InnerText = vp.InitState.ToString();
                        nPS.AppendChild(n);
                        n = doc.CreateElement("TransState");
                        n.InnerText = vp.TransState.ToString();
                        nPS.AppendChild(n);
                    }

                    // Density-dependence parameters are written for every population, with no null
                    // checks.
                    XmlElement nDensDep = doc.CreateElement("DensityDependence");
                    nDensDep.SetAttribute("pop", i.ToString());
                    nPop.AppendChild(nDensDep);

                    n = doc.CreateElement("DDRepro");
                    n.InnerText = pop.DDRepro.ToString();
                    nDensDep.AppendChild(n);

                    n = doc.CreateElement("DDP0");
                    n.InnerText = pop.DDP0.ToString();
                    nDensDep.AppendChild(n);

                    n = doc.CreateElement("DDPK");
                    n.InnerText = pop.DDPK.ToString();
                    nDensDep.AppendChild(n);

                    n = doc.CreateElement("DDAllee");
                    n.InnerText = pop.DDAllee.ToString();
                    nDensDep.AppendChild(n);

                    n = doc.CreateElement("DDSlope");
                    n.InnerText = pop.DDSlope.ToString();
                    nDensDep.AppendChild(n);

                    XmlElement nReprod = doc.CreateElement("ReproductiveRates");
                    nReprod.SetAttribute("pop", i.ToString());
                    nPop.AppendChild(nReprod);

                    // The breeding percentage comes from reprofun and is always written. Its
                    // environmental-variation partner, EVBreed, is written only when reprovarfun
                    // is not null.
                    n = doc.CreateElement("PercentBreed");
                    n.InnerText = pop.reprofun.ToString();
                    nReprod.AppendChild(n);

                    if (pop.reprovarfun != null)
                    {
                        n = doc.CreateElement("EVBreed");
                        n.InnerText = pop.reprovarfun.ToString();
                        nReprod.AppendChild(n);
                    }

                    // The upper bound is inclusive, so maxBroods 3 writes Brood n="0" through
                    // n="3", four elements. pop.broods needs maxBroods + 1 entries.
                    for (int j = 0; j <= maxBroods; j++)
                    {
                        n = doc.CreateElement("Brood");
                        n.SetAttribute("n", j.ToString());
                        n.InnerText = pop.broods[j].ToString();
                        nReprod.AppendChild(n);
                    }
                    // BroodMean and BroodSD are written as a pair whenever litmeanfun is set.
                    // litsdfun is converted without a null check of its own.
                    if (pop.litmeanfun != null)
                    {
                        n = doc.CreateElement("BroodMean");
                        n.InnerText = pop.litmeanfun.ToString();
                        nReprod.AppendChild(n);

                        n = doc.CreateElement("BroodSD");
                        n.InnerText = pop.litsdfun.ToString();
                        nReprod.AppendChild(n);
                    }
                    // Starts at index 1, so litsz[0] is never written. A litsz with Count 4 writes
                    // BroodSize size="1" to size="3".
                    for (int j = 1; j < pop.litsz.Count; j++)
                    {
                        n = doc.CreateElement("BroodSize");
                        n.SetAttribute("size", j.ToString());
                        n.InnerText = pop.litsz[j].ToString();
                        nReprod.AppendChild(n);
                    }

                    XmlElement nMort = doc.CreateElement("MortalityRates");
                    nMort.SetAttribute("pop", i.ToString());
                    nPop.AppendChild(nMort);
                    // Female mortality is written for ages 0 through fba inclusive, so fba 2 gives
                    // three FemaleMort elements. An EVFemaleMort element for the same age follows
                    // directly after its FemaleMort entry when it is set. The male loop below does
                    // the same with bound mba.
                    for (int j = 0; j <= fba; j++)
                    {
                        n = doc.CreateElement("FemaleMort");
                        n.SetAttribute("age", j.ToString());
                        n.InnerText = pop.dffun[j].ToString();
                        nMort.AppendChild(n);
                        if (pop.dfvarfun[j] != null)
                        {
                            n = doc.CreateElement("EVFemaleMort");
                            n.SetAttribute("age", j.ToString());
                            n.InnerText = pop.dfvarfun[j].ToString();
                            nMort.AppendChild(n);
                        }
                    }

                    for (int j = 0; j <= mba; j++)
                    {
                        n = doc.CreateElement("MaleMort");
                        n.SetAttribute("age", j.ToString());
                        n.InnerText = pop.dmfun[j].ToString();
                        nMort.AppendChild(n);
                        if (pop.dmvarfun[j] != null)
                        {
                            n = doc.CreateElement("EVMaleMort");
                            n.SetAttribute("age", j.ToString());
                            n.InnerText = pop.dmvarfun[j].ToString();
                            nMort.AppendChild(n);
                        }
                    }

                    // Unlike the scenario-level list, the per-population Catastrophes element is
                    // omitted entirely when ncats is 0.
                    if (ncats > 0)
                    {
                        XmlElement nCat = doc.CreateElement("Catastrophes");
                        nCat.SetAttribute("pop", i.ToString());
                        nPop.AppendChild(nCat);
                        for (int j = 0; j < ncats; j++)
                        {
                            int xj = j + 1; // j == cat
                            XmlElement nThisCat = doc.CreateElement("Catastrophe");
                            nThisCat.SetAttribute("cat", xj.ToString());
                            nCat.AppendChild(nThisCat);

                            n = doc.CreateElement("Label");
                            n.InnerText = catlabels[j];
                            nThisCat.AppendChild(n);

                            // The boolean local flag is written as the word "Local" or "Global"
                            // rather than as True or False.
                            n = doc.CreateElement("GlobalLocal");
                            if (pop.cats[j].local)
                            {
                                n.InnerText = "Local";
                            }
                            else
                            {
                                n.InnerText = "Global";
                            }
                            nThisCat.AppendChild(n);

                            // Frequency and the two severity expressions are each written only
                            // when set, so a catastrophe entry may carry just its label and scope.
                            if (pop.cats[j].cfreqfunc != null)
                            {
                                n = doc.CreateElement("Frequency");
                                n.InnerText = pop.cats[j].cfreqfunc.ToString();
                                nThisCat.AppendChild(n);
                            }

                            if (pop.cats[j].lcsfunc != null)
                            {
                                n = doc.CreateElement("SeverityRepro");
                                n.InnerText = pop.cats[j].lcsfunc.ToString();
                                nThisCat.AppendChild(n);
                            }

                            if (pop.cats[j].dcsfunc != null)
                            {
                                n = doc.CreateElement("SeverityMort");
                                n.InnerText = pop.cats[j].dcsfunc.ToString();
                                nThisCat.AppendChild(n);
                            }
                        }
                    }

                    // The percentage of breeding males and the clonal percentage are written
                    // without null checks.
                    XmlElement nMonop = doc.CreateElement("Monopolization");
                    nMonop.SetAttribute("pop", i.ToString());
                    nPop.AppendChild(nMonop);

                    n = doc.CreateElement("PercentMales");
                    n.InnerText = pop.polygfun.ToString();
                    nMonop.AppendChild(n);

                    n = doc.CreateElement("PercentClonal");
                    n.InnerText = pop.clonal.ToString();
                    nMonop.AppendChild(n);

                    XmlElement nInitPop = doc.CreateElement("InitialPopulationSize");
                    nInitPop.SetAttribute("pop", i.ToString());
                    nPop.AppendChild(nInitPop);

                    n = doc.CreateElement("InitialN");
                    n.InnerText = pop.N0func.ToString();
                    nInitPop.AppendChild(n);

                    // Initial counts are written for ages 0 through maxage inclusive. The
                    // PropAgeDistrib flag alone picks the arrays: pf0 and pm0 when it is true,
                    // otherwise f0 and m0. In the Stable and Specified modes the f0 and m0 values
                    // are therefore the ones saved.
                    for (int j = 0; j <= maxage; j++)
                    {
                        n = doc.CreateElement("FemalesAge");
                        n.SetAttribute("age", j.ToString());
                        if (PropAgeDistrib)
                        {
                            n.InnerText = pop.pf0[j].ToString();
                        }
                        else
                        {
                            n.InnerText = pop.f0[j].ToString();
                        }
                        nInitPop.AppendChild(n);
                    }
                    for (int j = 0; j <= maxage; j++)
                    {
                        n = doc.CreateElement("MalesAge");
                        n.SetAttribute("age", j.ToString());
                        if (PropAgeDistrib)
                        {
                            n.InnerText = pop.pm0[j].ToString();
                        }
                        else
                        {
                            n.InnerText = pop.m0[j].ToString();
                        }
                        nInitPop.AppendChild(n);
                    }

                    // The carrying capacity base, its optional variation, and the trend values
                    // (KChange, dKY, dK) come from the population.
                    XmlElement nK = doc.CreateElement("CarryingCapacity");
                    nK.SetAttribute("pop", i.ToString());
                    nPop.AppendChild(nK);

                    n = doc.CreateElement("K");
                    n.InnerText = pop.Kbase.ToString();
                    nK.AppendChild(n);

                    if (pop.kvarfun != null)
                    {
                        n = doc.CreateElement("EVK");
                        n.InnerText = pop.kvarfun.ToString();
                        nK.AppendChild(n);
                    }

                    n = doc.CreateElement("Ktrend");
                    n.InnerText = pop.KChange.ToString();
                    nK.AppendChild(n);

                    n = doc.CreateElement("Kyears");
                    n.InnerText = pop.dKY.ToString();
                    nK.AppendChild(n);

                    n = doc.CreateElement("Kchange");
                    n.InnerText = pop.dK.ToString();
                    nK.AppendChild(n);

                    // Kcriteria, Ktest, Kpriority, AllowK and KAllow read scenario-level fields,
                    // not population fields. Every population's CarryingCapacity block therefore
                    // repeats the same values.
                    n = doc.CreateElement("Kcriteria");
                    n.InnerText = Kadults.ToString();
                    nK.AppendChild(n);

                    if (KNfunc != null)
                    {
                        n = doc.CreateElement("Ktest");
                        n.InnerText = KNfunc.ToString();
                        nK.AppendChild(n);
                    }

                    n = doc.CreateElement("Kpriority");
                    n.InnerText = KPriority.ToString();
                    nK.AppendChild(n);

                    n = doc.CreateElement("AllowK");
                    n.InnerText = AllowK.ToString();
                    nK.AppendChild(n);

                    if (KAllow != null)
                    {
                        n = doc.CreateElement("KAllow");
                        n.InnerText = KAllow.ToString();
                        nK.AppendChild(n);
                    }


                    // The section and its first child are both named Harvest. The inner element
                    // holds the population's harvest flag.
                    XmlElement nHarvest = doc.CreateElement("Harvest");
                    nHarvest.SetAttribute("pop", i.ToString());
                    nPop.AppendChild(nHarvest);

                    n = doc.CreateElement("Harvest");
                    n.InnerText = pop.harvest.ToString();
                    nHarvest.AppendChild(n);

                    n = doc.CreateElement("StartYear");
                    n.InnerText = pop.harvStart.ToString();
                    nHarvest.AppendChild(n);

                    n = doc.CreateElement("EndYear");
                    n.InnerText = pop.harvEnd.ToString();
                    nHarvest.AppendChild(n);

                    n = doc.CreateElement("Interval");
                    n.InnerText = pop.harvIncr.ToString();
                    nHarvest.AppendChild(n);

                    // A missing harvest criterion is written as the text "1" rather than omitted.
                    // IHarvCriteria below follows the same rule.
                    n = doc.CreateElement("HarvCriteria");
                    if (pop.hdensfun == null)
                    {
                        n.InnerText = "1";
                    }
                    else
                    {
                        n.InnerText = pop.hdensfun.ToString();
                    }
                    nHarvest.AppendChild(n);

                    n = doc.CreateElement("IHarvCriteria");
                    if (pop.hcritfun == null)
                    {
                        n.InnerText = "1";
                    }
                    else
                    {
                        n.InnerText = pop.hcritfun.ToString();
                    }
                    nHarvest.AppendChild(n);

                    // Harvest counts per age use the same inclusive bounds as mortality: ages 0 to
                    // fba for females and 0 to mba for males. hffun and hmfun must have entries
                    // for each of those ages.
                    for (int j = 0; j <= fba; j++)
                    {
                        n = doc.CreateElement("FemalesAge");
                        n.SetAttribute("age", j.ToString());
                        n.InnerText = pop.hffun[j].ToString();
                        nHarvest.AppendChild(n);
                    }
                    for (int j = 0; j <= mba; j++)
                    {
                        n = doc.CreateElement("MalesAge");
                        n.SetAttribute("age", j.ToString());
                        n.InnerText = pop.hmfun[j].ToString();
                        nHarvest.AppendChild(n);
                    }

                    // Supplementation mirrors the harvest layout, with a flag, start year, end
                    // year and interval, then a criterion and age tables. It has only one
                    // criterion, which defaults to "1" when null.
                    XmlElement nSupp = doc.CreateElement("Supplementation");
                    nSupp.SetAttribute("pop", i.ToString());
                    nPop.AppendChild(nSupp);

                    n = doc.CreateElement("Supplement");
                    n.InnerText = pop.supp.ToString();
                    nSupp.AppendChild(n);

                    n = doc.CreateElement("StartYear");
                    n.InnerText = pop.suppStart.ToString();
                    nSupp.AppendChild(n);

                    n = doc.CreateElement("EndYear");
                    n.InnerText = pop.suppEnd.ToString();
                    nSupp.AppendChild(n);

                    n = doc.CreateElement("Interval");
                    n.InnerText = pop.suppIncr.ToString();
                    nSupp.AppendChild(n);

                    n = doc.CreateElement("Criteria");
                    if (pop.sdensfun == null)
                    {
                        n.InnerText = "1";
                    }
                    else
                    {
                        n.InnerText = pop.sdensfun.ToString();
                    }
                    nSupp.AppendChild(n);

                    // Supplement counts also run from age 0 to fba for females and 0 to mba for
                    // males, inclusive.
                    for (int j = 0; j <= fba; j++)
                    {
                        n = doc.CreateElement("FemalesAge");
                        n.SetAttribute("age", j.ToString());
                        n.InnerText = pop.sffun[j].ToString();
                        nSupp.AppendChild(n);
                    }
                    for (int j = 0; j <= mba; j++)
                    {
                        n = doc.CreateElement("MalesAge");
                        n.SetAttribute("age", j.ToString());
                        n.InnerText = pop.smfun[j].ToString();
                        nSupp.AppendChild(n);
                    }

                    // Per-population genetic management. GMcriteria, SetKin, PairLimitation and
                    // PairTenure are optional. MaxNMates is always present.
                    XmlElement nGM = doc.CreateElement("GeneticManagement");
                    nGM.SetAttribute("pop", i.ToString());
                    nPop.AppendChild(nGM);

                    if (pop.GMcriteria != null)
                    {
                        n = doc.CreateElement("GMcriteria");
                        n.InnerText = pop.GMcriteria.ToString();
                        nGM.AppendChild(n);
                    }

                    n = doc.CreateElement("BreedMaintainK");
                    n.InnerText = pop.maintainK.ToString();
                    nGM.AppendChild(n);

                    n = doc.CreateElement("AvoidInbr");
                    n.InnerText = pop.avoidI.ToString();
                    nGM.AppendChild(n);

                    n = doc.CreateElement("AvoidInbrF");
                    n.InnerText = pop.avoidinbr.ToString();
                    nGM.AppendChild(n);

                    n = doc.CreateElement("PairMKdynamic");
                    n.InnerText = pop.MKdynamic.ToString();
                    nGM.AppendChild(n);

                    // MKstatic is recomputed and stored on the population before it is written, so
                    // saving changes the object. It is true only when MKpair is true and MKdynamic
                    // is false. With MKdynamic false and MKpair true it becomes True, and whenever
                    // MKdynamic is true it becomes False.
                    pop.MKstatic = !pop.MKdynamic && pop.MKpair;
                    n = doc.CreateElement("PairMKStatic");
                    n.InnerText = pop.MKstatic.ToString();
                    nGM.AppendChild(n);

                    if (pop.setKin != null)
                    {
                        n = doc.CreateElement("SetKin");
                        n.InnerText = pop.setKin.ToString();
                        nGM.AppendChild(n);
                    }

                    // When maxnmates is null the element is written as "0", so MaxNMates is always
                    // present.
                    n = doc.CreateElement("MaxNMates");
                    if (pop.maxnmates != null)
                    {
                        n.InnerText = pop.maxnmates.ToString();
                    }
                    else
                    {
                        n.InnerText = "0";
                    }
                    nGM.AppendChild(n);

                    if (pop.matefunc != null)
                    {
                        n = doc.CreateElement("PairLimitation");
                        n.InnerText = pop.matefunc.ToString();
                        nGM.AppendChild(n);
                    }

                    n = doc.CreateElement("NumTriesFindMate");
                    n.InnerText = pop.matetries.ToString();
                    nGM.AppendChild(n);

                    if (pop.mateSplit != null)
                    {
                        n = doc.CreateElement("PairTenure");
                        n.InnerText = pop.mateSplit.ToString();
                        nGM.AppendChild(n);
                    }

                }
            }
            catch
            {
                // The bare catch handles any exception raised by the build. The message is stored
                // only when vpj.v10Error still reads "OK", so an error recorded earlier is kept
                // rather than overwritten.
                if (vpj.v10Error == "OK")
                {
                    vpj.v10Error = "Error Saving Scenario parameters to XML file";
                }
                return false;
            }
            // Reached only when every section was built without an exception.
            return true;
        }
    }
}
