using System.Collections.Generic;
using REX.Common.Geometry;
using REX.ContentGenerator.Families;

namespace REX.ContentGenerator.Geometry
{
    //trida vypocityvajici geometricke vlastnosti prierezu
    internal class REXSectionAnalyzer
    {
        private List<REXSectionTypeAnalyzer> _analyzers;

        //konstruktor s nastavenim a zaregistrovanim jednotlivych objektu s funkci analyzeru tvaru
        public REXSectionAnalyzer()
        {
            this._analyzers = new List<REXSectionTypeAnalyzer>();   //List  obsahujici jednotlive objekty s funkci analyzeru tvaru

            //nastaveni specifickych ZKU parametrickych tvaru
            this._analyzers.Add(new REXSectionTypeAnalyzer_RECT());     // 0
            this._analyzers.Add(new REXSectionTypeAnalyzer_RECTHOLLOW()); // 1
            this._analyzers.Add(new REXSectionTypeAnalyzer_BOX1());     // 2
            this._analyzers.Add(new REXSectionTypeAnalyzer_BOX2());     // 3 - jednoducha krabice
            this._analyzers.Add(new REXSectionTypeAnalyzer_BOX3());     // 4
            this._analyzers.Add(new REXSectionTypeAnalyzer_L());        // 5
            this._analyzers.Add(new REXSectionTypeAnalyzer_Z());        // 6
            this._analyzers.Add(new REXSectionTypeAnalyzer_I());        // 7
            this._analyzers.Add(new REXSectionTypeAnalyzer_IASYM());    // 8
            this._analyzers.Add(new REXSectionTypeAnalyzer_C());        // 9
            this._analyzers.Add(new REXSectionTypeAnalyzer_T());        // 10
            this._analyzers.Add(new REXSectionTypeAnalyzer_POLYG());    // 11
            this._analyzers.Add(new REXSectionTypeAnalyzer_POLYGHOLLOW());  // 12
            this._analyzers.Add(new REXSectionTypeAnalyzer_CROSS());    // 13
            this._analyzers.Add(new REXSectionTypeAnalyzer_DRECT());    // 14
            this._analyzers.Add(new REXSectionTypeAnalyzer_TASYM());    // 15
            this._analyzers.Add(new REXSectionTypeAnalyzer_TUBE());     // 16
            this._analyzers.Add(new REXSectionTypeAnalyzer_ROUNDH());   // 17
            this._analyzers.Add(new REXSectionTypeAnalyzer_ROUND());    // 18
            this._analyzers.Add(new REXSectionTypeAnalyzer_ROUNDQ());   // 19
        }

        /// <summary>
        /// Metoda vytvori kopii zadaneho profilu a opravi ji boolean operacemi.
        /// Metoda vraci opravenou kopii profilu.
        /// </summary>

        public REXCompoundSectionProfile RepairShape(REXCompoundSectionProfile profile)
        {
            REXCompoundSectionProfile profileCopy = new REXCompoundSectionProfile(profile);
            REXSectionTypeAnalyzer.RepairCompoundSectionProfile(profileCopy);
            return profileCopy;
        }

        /// <summary>
        /// Metoda rozpoznava tvary se zadanym combound profilem.
        /// Metoda prizpusobuje obecny profil aby splnoval pozadovane podminky pro tvary.
        /// Tvary jsou rozdelovany podle metody vektoroveho urceni tvaru.
        /// Metoda vraci jestli profil byl uspesne rozpoznan nebo ne.
        /// </summary>
        // Params:
        // profileStart - compoundSectionProfile prierezu na analyzu
        public REXSectionParamDescription AnalyzeSection(REXCompoundSectionProfile profileStart)
        {
            REXCompoundSectionProfile profileStartCopy = new REXCompoundSectionProfile(profileStart); //kopie vstupniho tvaru pro neovlivneni uvodniho zadaneho profilu
            REXSectionTypeAnalyzer.RepairCompoundSectionProfile(profileStartCopy); //vyprani profilu boolean operacemi

            //postupne prochazeni list tvaru analyzeru pro data kopie uvodniho profilu
            foreach (REXSectionTypeAnalyzer analyzer in this._analyzers)
            {
                //profil se dopliuje vzdy na uvodni kopii centroidem
                //pro vsechny tvary s vektorem mimo osy
                // - a to cely drive nez se rozpatruji vsechny tvary, protoze se vsechny
                //   analizatory najednou srovnavaji s tvary bez vektorovych posunu (pocatek v 0,0)
                REXCompoundSectionProfile _profileCopy = new REXCompoundSectionProfile(profileStartCopy); //kopie pro uplne, aby nedochazelo ke zmene startovacich bodu a vzdy se prepisovalo TO u startovacich bodu  opetovane veci
                
                TransformREXxyz trans;
                if (analyzer.VectorDrivenAnalysis())
                {
                    if (!analyzer.FitCompoundProfilePattern(ref _profileCopy, true, out trans))
                    {
                        continue;
                    }

                    /*********  na rade, kde vse probehlo v poradku a tvar byl nalezen ************/
                    REXSectionParamDescription sectionDescr = analyzer.GetParametricDescription(_profileCopy, trans); //vraceni popisu nalezeneho tvaru z vektorove analyzy
                    if (sectionDescr == null)
                    {
                        continue;    // v pripade ze popis nebyl navracen protoze analyza na uvolnenych datech se posrala, tak se pokracuje s prohledavanim dalsich Analyzeru
                    }

                    return sectionDescr; 
                }
                else
                {
                    REXSectionParamDescription sectionDescr = analyzer.GetParametricDescription(_profileCopy, null); //vraceni popisu nalezeneho tvaru z vektorove analyzy
                    if (sectionDescr == null)
                    {
                        continue;    // v pripade ze popis nebyl navracen protoze analyza na uvolnenych datech se posrala, tak se pokracuje s prohledavanim dalsich Analyzeru
                    }
                    
                    return sectionDescr;
                }
            }

            return null;    // v pripade ze se analyzou nic nenaslo se navracen prazdny flag urceni tvaru profilu
        }

        /// <summary>
        /// Metoda rozpoznava tvary se zadanym combound profilem.
        /// Metoda prizpusobuje obecny profil aby splnoval pozadovane podminky pro tvary.
        /// Tvary jsou rozdelovany podle metody vektoroveho urceni tvaru.
        /// Metoda vraci jestli profil byl uspesne rozpoznan nebo ne.
        /// </summary>
        // Params:
        // profileStart - compoundSectionProfile prierezu na analyzu
        // profileEnd - compoundSectionProfile prierezu na analyzu
        public REXSectionParamDescription AnalyzeSection(REXCompoundSectionProfile profileStart, REXCompoundSectionProfile profileEnd)
        {
            REXCompoundSectionProfile profileStartCopy = new REXCompoundSectionProfile(profileStart); //kopie vstupniho tvaru pro neovlivneni uvodniho zadaneho profilu
            REXCompoundSectionProfile profileEndCopy = new REXCompoundSectionProfile(profileEnd); //kopie vstupniho tvaru pro neovlivneni uvodniho zadaneho profilu
            REXSectionTypeAnalyzer.RepairCompoundSectionProfile(profileStartCopy); //vyprani profilu boolean operacemi
            REXSectionTypeAnalyzer.RepairCompoundSectionProfile(profileEndCopy); //vyprani profilu boolean operacemi

            //postupne prochazeni list tvaru analyzeru pro data kopie uvodniho profilu
            foreach (REXSectionTypeAnalyzer analyzer in this._analyzers)
            {
                //profil se dopliuje vzdy na uvodni kopii centroidem
                //pro vsechny tvary s vektorem mimo osy
                // - a to cely drive nez se rozpatruji vsechny tvary, protoze se vsechny
                //   analizatory najednou srovnavaji s tvary bez vektorovych posunu (pocatek v 0,0)
                REXCompoundSectionProfile _profileCopy = new REXCompoundSectionProfile(profileStartCopy); //kopie pro uplne, aby nedochazelo ke zmene startovacich bodu a vzdy se prepisovalo TO u startovacich bodu  opetovane veci
                REXCompoundSectionProfile _profileCopy2 = new REXCompoundSectionProfile(profileEndCopy); //kopie pro uplne, aby nedochazelo ke zmene startovacich bodu a vzdy se prepisovalo TO u startovacich bodu  opetovane veci

                TransformREXxyz trans1, trans2;
                if (analyzer.VectorDrivenAnalysis())
                {
                    if (!analyzer.FitCompoundProfilePattern(ref _profileCopy, true, out trans1))
                    {
                        continue;
                    }
                    REXSectionTypeAnalyzer.TransformCompoundProfile(_profileCopy2, trans1);
                    if (!analyzer.FitCompoundProfilePattern(ref _profileCopy2, false, out trans2))
                    {
                        continue;
                    }
                    REXSectionParamDescription paramDescr = analyzer.GetParametricDescription(_profileCopy, _profileCopy2, trans1); //ziskani popisu parametru profilu v pripade uspechu

                    if (paramDescr == null)
                    {
                        continue;    // v pripade ze popis nebyl navracen protoze analyza na uvolnenych datech se posrala, tak se pokracuje s prohledavanim dalsich Analyzeru
                    }

                    return paramDescr; 
                }
                else
                {
                    REXSectionParamDescription paramDescr = analyzer.GetParametricDescription(_profileCopy, _profileCopy2, null);
                    if (paramDescr == null)
                    {
                        continue;    // v pripade ze popis nebyl navracen protoze analyza na uvolnenych datech se posrala, tak se pokracuje s prohledavanim dalsich Analyzeru
                    }

                    return paramDescr;
                }
            }

            return null;    // v pripade ze se analyzou nic nenaslo se navracen prazdny flag urceni tvaru profilu
        }
    }
}
