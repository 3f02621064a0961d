namespace TelbeRo.Properties {
    /// <summary>
    ///   Une classe de ressource fortement typée, destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ZENTAREN {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ZENTAREN() {
        }
        
        /// <summary>
        ///   Retourne l'instance de ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TelbeRo.Properties.ZENTAREN", typeof(ZENTAREN).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aeModeA_DEP.
        /// </summary>
        public static string aeModeA_DEP {
            get {
                return ResourceManager.GetString("aeModeA_DEP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aeModeAv.
        /// </summary>
        public static string aeModeAv {
            get {
                return ResourceManager.GetString("aeModeAv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aeModeBulb.
        /// </summary>
        public static string aeModeBulb {
            get {
                return ResourceManager.GetString("aeModeBulb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aeModeC.
        /// </summary>
        public static string aeModeC {
            get {
                return ResourceManager.GetString("aeModeC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aeModeCloseUp.
        /// </summary>
        public static string aeModeCloseUp {
            get {
                return ResourceManager.GetString("aeModeCloseUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aeModeCreativeAuto.
        /// </summary>
        public static string aeModeCreativeAuto {
            get {
                return ResourceManager.GetString("aeModeCreativeAuto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aeModeDEP.
        /// </summary>
        public static string aeModeDEP {
            get {
                return ResourceManager.GetString("aeModeDEP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aeModeGreenMode.
        /// </summary>
        public static string aeModeGreenMode {
            get {
                return ResourceManager.GetString("aeModeGreenMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aeModeLandScape.
        /// </summary>
        public static string aeModeLandScape {
            get {
                return ResourceManager.GetString("aeModeLandScape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aeModeLock.
        /// </summary>
        public static string aeModeLock {
            get {
                return ResourceManager.GetString("aeModeLock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aeModeM.
        /// </summary>
        public static string aeModeM {
            get {
                return ResourceManager.GetString("aeModeM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aeModeNightPortrait.
        /// </summary>
        public static string aeModeNightPortrait {
            get {
                return ResourceManager.GetString("aeModeNightPortrait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aeModeNoStrobo.
        /// </summary>
        public static string aeModeNoStrobo {
            get {
                return ResourceManager.GetString("aeModeNoStrobo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aeModeP.
        /// </summary>
        public static string aeModeP {
            get {
                return ResourceManager.GetString("aeModeP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aeModePortrait.
        /// </summary>
        public static string aeModePortrait {
            get {
                return ResourceManager.GetString("aeModePortrait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aeModeSports.
        /// </summary>
        public static string aeModeSports {
            get {
                return ResourceManager.GetString("aeModeSports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aeModeTv.
        /// </summary>
        public static string aeModeTv {
            get {
                return ResourceManager.GetString("aeModeTv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityJPEGLarge.
        /// </summary>
        public static string imageQualityJPEGLarge {
            get {
                return ResourceManager.GetString("imageQualityJPEGLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityJPEGLargeFine.
        /// </summary>
        public static string imageQualityJPEGLargeFine {
            get {
                return ResourceManager.GetString("imageQualityJPEGLargeFine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityJPEGLargeNormal.
        /// </summary>
        public static string imageQualityJPEGLargeNormal {
            get {
                return ResourceManager.GetString("imageQualityJPEGLargeNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityJPEGMiddle1.
        /// </summary>
        public static string imageQualityJPEGMiddle1 {
            get {
                return ResourceManager.GetString("imageQualityJPEGMiddle1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityJPEGMiddle2.
        /// </summary>
        public static string imageQualityJPEGMiddle2 {
            get {
                return ResourceManager.GetString("imageQualityJPEGMiddle2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityJPEGMiddleFine.
        /// </summary>
        public static string imageQualityJPEGMiddleFine {
            get {
                return ResourceManager.GetString("imageQualityJPEGMiddleFine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityJPEGMiddleNormal.
        /// </summary>
        public static string imageQualityJPEGMiddleNormal {
            get {
                return ResourceManager.GetString("imageQualityJPEGMiddleNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityJPEGSmall.
        /// </summary>
        public static string imageQualityJPEGSmall {
            get {
                return ResourceManager.GetString("imageQualityJPEGSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityJPEGSmallFine.
        /// </summary>
        public static string imageQualityJPEGSmallFine {
            get {
                return ResourceManager.GetString("imageQualityJPEGSmallFine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityJPEGSmallNormal.
        /// </summary>
        public static string imageQualityJPEGSmallNormal {
            get {
                return ResourceManager.GetString("imageQualityJPEGSmallNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLargeFineJPEG.
        /// </summary>
        public static string imageQualityLargeFineJPEG {
            get {
                return ResourceManager.GetString("imageQualityLargeFineJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLargeNormalJPEG.
        /// </summary>
        public static string imageQualityLargeNormalJPEG {
            get {
                return ResourceManager.GetString("imageQualityLargeNormalJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyJPEGLarge.
        /// </summary>
        public static string imageQualityLegacyJPEGLarge {
            get {
                return ResourceManager.GetString("imageQualityLegacyJPEGLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyJPEGLargeFine.
        /// </summary>
        public static string imageQualityLegacyJPEGLargeFine {
            get {
                return ResourceManager.GetString("imageQualityLegacyJPEGLargeFine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyJPEGLargeNormal.
        /// </summary>
        public static string imageQualityLegacyJPEGLargeNormal {
            get {
                return ResourceManager.GetString("imageQualityLegacyJPEGLargeNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyJPEGMiddle1.
        /// </summary>
        public static string imageQualityLegacyJPEGMiddle1 {
            get {
                return ResourceManager.GetString("imageQualityLegacyJPEGMiddle1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyJPEGMiddle2.
        /// </summary>
        public static string imageQualityLegacyJPEGMiddle2 {
            get {
                return ResourceManager.GetString("imageQualityLegacyJPEGMiddle2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyJPEGMiddleFine.
        /// </summary>
        public static string imageQualityLegacyJPEGMiddleFine {
            get {
                return ResourceManager.GetString("imageQualityLegacyJPEGMiddleFine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyJPEGMiddleNormal.
        /// </summary>
        public static string imageQualityLegacyJPEGMiddleNormal {
            get {
                return ResourceManager.GetString("imageQualityLegacyJPEGMiddleNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyJPEGSmall.
        /// </summary>
        public static string imageQualityLegacyJPEGSmall {
            get {
                return ResourceManager.GetString("imageQualityLegacyJPEGSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyJPEGSmall1Fine.
        /// </summary>
        public static string imageQualityLegacyJPEGSmall1Fine {
            get {
                return ResourceManager.GetString("imageQualityLegacyJPEGSmall1Fine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyJPEGSmall1Normal.
        /// </summary>
        public static string imageQualityLegacyJPEGSmall1Normal {
            get {
                return ResourceManager.GetString("imageQualityLegacyJPEGSmall1Normal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyJPEGSmall2.
        /// </summary>
        public static string imageQualityLegacyJPEGSmall2 {
            get {
                return ResourceManager.GetString("imageQualityLegacyJPEGSmall2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyJPEGSmall3.
        /// </summary>
        public static string imageQualityLegacyJPEGSmall3 {
            get {
                return ResourceManager.GetString("imageQualityLegacyJPEGSmall3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyJPEGSmallFine.
        /// </summary>
        public static string imageQualityLegacyJPEGSmallFine {
            get {
                return ResourceManager.GetString("imageQualityLegacyJPEGSmallFine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyJPEGSmallNormal.
        /// </summary>
        public static string imageQualityLegacyJPEGSmallNormal {
            get {
                return ResourceManager.GetString("imageQualityLegacyJPEGSmallNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyMediumRAWSmallRAW1.
        /// </summary>
        public static string imageQualityLegacyMediumRAWSmallRAW1 {
            get {
                return ResourceManager.GetString("imageQualityLegacyMediumRAWSmallRAW1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyMediumRAWSmallRAW1JPEGSmall1Fine.
        /// </summary>
        public static string imageQualityLegacyMediumRAWSmallRAW1JPEGSmall1Fine {
            get {
                return ResourceManager.GetString("imageQualityLegacyMediumRAWSmallRAW1JPEGSmall1Fine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyMediumRAWSmallRAW1JPEGSmall1Normal.
        /// </summary>
        public static string imageQualityLegacyMediumRAWSmallRAW1JPEGSmall1Normal {
            get {
                return ResourceManager.GetString("imageQualityLegacyMediumRAWSmallRAW1JPEGSmall1Normal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyMediumRAWSmallRAW1JPEGSmall2.
        /// </summary>
        public static string imageQualityLegacyMediumRAWSmallRAW1JPEGSmall2 {
            get {
                return ResourceManager.GetString("imageQualityLegacyMediumRAWSmallRAW1JPEGSmall2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyMediumRAWSmallRAW1JPEGSmall3.
        /// </summary>
        public static string imageQualityLegacyMediumRAWSmallRAW1JPEGSmall3 {
            get {
                return ResourceManager.GetString("imageQualityLegacyMediumRAWSmallRAW1JPEGSmall3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyRAW.
        /// </summary>
        public static string imageQualityLegacyRAW {
            get {
                return ResourceManager.GetString("imageQualityLegacyRAW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyRAW2.
        /// </summary>
        public static string imageQualityLegacyRAW2 {
            get {
                return ResourceManager.GetString("imageQualityLegacyRAW2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyRAW3.
        /// </summary>
        public static string imageQualityLegacyRAW3 {
            get {
                return ResourceManager.GetString("imageQualityLegacyRAW3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyRAWJPEGLarge.
        /// </summary>
        public static string imageQualityLegacyRAWJPEGLarge {
            get {
                return ResourceManager.GetString("imageQualityLegacyRAWJPEGLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyRAWJPEGLargeFine.
        /// </summary>
        public static string imageQualityLegacyRAWJPEGLargeFine {
            get {
                return ResourceManager.GetString("imageQualityLegacyRAWJPEGLargeFine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyRAWJPEGLargeNormal.
        /// </summary>
        public static string imageQualityLegacyRAWJPEGLargeNormal {
            get {
                return ResourceManager.GetString("imageQualityLegacyRAWJPEGLargeNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyRAWJPEGMiddle1.
        /// </summary>
        public static string imageQualityLegacyRAWJPEGMiddle1 {
            get {
                return ResourceManager.GetString("imageQualityLegacyRAWJPEGMiddle1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyRAWJPEGMiddle2.
        /// </summary>
        public static string imageQualityLegacyRAWJPEGMiddle2 {
            get {
                return ResourceManager.GetString("imageQualityLegacyRAWJPEGMiddle2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyRAWJPEGMiddleFine.
        /// </summary>
        public static string imageQualityLegacyRAWJPEGMiddleFine {
            get {
                return ResourceManager.GetString("imageQualityLegacyRAWJPEGMiddleFine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyRAWJPEGMiddleNormal.
        /// </summary>
        public static string imageQualityLegacyRAWJPEGMiddleNormal {
            get {
                return ResourceManager.GetString("imageQualityLegacyRAWJPEGMiddleNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyRAWJPEGSmall.
        /// </summary>
        public static string imageQualityLegacyRAWJPEGSmall {
            get {
                return ResourceManager.GetString("imageQualityLegacyRAWJPEGSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyRAWJPEGSmall1Fine.
        /// </summary>
        public static string imageQualityLegacyRAWJPEGSmall1Fine {
            get {
                return ResourceManager.GetString("imageQualityLegacyRAWJPEGSmall1Fine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyRAWJPEGSmall1Normal.
        /// </summary>
        public static string imageQualityLegacyRAWJPEGSmall1Normal {
            get {
                return ResourceManager.GetString("imageQualityLegacyRAWJPEGSmall1Normal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyRAWJPEGSmall2.
        /// </summary>
        public static string imageQualityLegacyRAWJPEGSmall2 {
            get {
                return ResourceManager.GetString("imageQualityLegacyRAWJPEGSmall2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyRAWJPEGSmall3.
        /// </summary>
        public static string imageQualityLegacyRAWJPEGSmall3 {
            get {
                return ResourceManager.GetString("imageQualityLegacyRAWJPEGSmall3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyRAWJPEGSmallFine.
        /// </summary>
        public static string imageQualityLegacyRAWJPEGSmallFine {
            get {
                return ResourceManager.GetString("imageQualityLegacyRAWJPEGSmallFine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacyRAWJPEGSmallNormal.
        /// </summary>
        public static string imageQualityLegacyRAWJPEGSmallNormal {
            get {
                return ResourceManager.GetString("imageQualityLegacyRAWJPEGSmallNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacySmallRAWSmallRAW2.
        /// </summary>
        public static string imageQualityLegacySmallRAWSmallRAW2 {
            get {
                return ResourceManager.GetString("imageQualityLegacySmallRAWSmallRAW2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacySmallRAWSmallRAW2JPEGSmall1Fine.
        /// </summary>
        public static string imageQualityLegacySmallRAWSmallRAW2JPEGSmall1Fine {
            get {
                return ResourceManager.GetString("imageQualityLegacySmallRAWSmallRAW2JPEGSmall1Fine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacySmallRAWSmallRAW2JPEGSmall1Normal.
        /// </summary>
        public static string imageQualityLegacySmallRAWSmallRAW2JPEGSmall1Normal {
            get {
                return ResourceManager.GetString("imageQualityLegacySmallRAWSmallRAW2JPEGSmall1Normal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacySmallRAWSmallRAW2JPEGSmall2.
        /// </summary>
        public static string imageQualityLegacySmallRAWSmallRAW2JPEGSmall2 {
            get {
                return ResourceManager.GetString("imageQualityLegacySmallRAWSmallRAW2JPEGSmall2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityLegacySmallRAWSmallRAW2JPEGSmall3.
        /// </summary>
        public static string imageQualityLegacySmallRAWSmallRAW2JPEGSmall3 {
            get {
                return ResourceManager.GetString("imageQualityLegacySmallRAWSmallRAW2JPEGSmall3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityMiddleFineJPEG.
        /// </summary>
        public static string imageQualityMiddleFineJPEG {
            get {
                return ResourceManager.GetString("imageQualityMiddleFineJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityMiddleNormalJPEG.
        /// </summary>
        public static string imageQualityMiddleNormalJPEG {
            get {
                return ResourceManager.GetString("imageQualityMiddleNormalJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityMiddleRawLargeJPEG.
        /// </summary>
        public static string imageQualityMiddleRawLargeJPEG {
            get {
                return ResourceManager.GetString("imageQualityMiddleRawLargeJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityMiddleRawMiddle1JPEG.
        /// </summary>
        public static string imageQualityMiddleRawMiddle1JPEG {
            get {
                return ResourceManager.GetString("imageQualityMiddleRawMiddle1JPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityMiddleRawMiddle2JPEG.
        /// </summary>
        public static string imageQualityMiddleRawMiddle2JPEG {
            get {
                return ResourceManager.GetString("imageQualityMiddleRawMiddle2JPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityMiddleRawSmallJPEG.
        /// </summary>
        public static string imageQualityMiddleRawSmallJPEG {
            get {
                return ResourceManager.GetString("imageQualityMiddleRawSmallJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityMiddleRawSmallRAW1.
        /// </summary>
        public static string imageQualityMiddleRawSmallRAW1 {
            get {
                return ResourceManager.GetString("imageQualityMiddleRawSmallRAW1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityMiddleRawSmallRAW1LargeFineJPEG.
        /// </summary>
        public static string imageQualityMiddleRawSmallRAW1LargeFineJPEG {
            get {
                return ResourceManager.GetString("imageQualityMiddleRawSmallRAW1LargeFineJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityMiddleRawSmallRAW1LargeNormalJPEG.
        /// </summary>
        public static string imageQualityMiddleRawSmallRAW1LargeNormalJPEG {
            get {
                return ResourceManager.GetString("imageQualityMiddleRawSmallRAW1LargeNormalJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityMiddleRawSmallRAW1MiddleFineJPEG.
        /// </summary>
        public static string imageQualityMiddleRawSmallRAW1MiddleFineJPEG {
            get {
                return ResourceManager.GetString("imageQualityMiddleRawSmallRAW1MiddleFineJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityMiddleRawSmallRAW1MiddleNormalJPEG.
        /// </summary>
        public static string imageQualityMiddleRawSmallRAW1MiddleNormalJPEG {
            get {
                return ResourceManager.GetString("imageQualityMiddleRawSmallRAW1MiddleNormalJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityMiddleRawSmallRAW1SmallFineJPEG.
        /// </summary>
        public static string imageQualityMiddleRawSmallRAW1SmallFineJPEG {
            get {
                return ResourceManager.GetString("imageQualityMiddleRawSmallRAW1SmallFineJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityMiddleRawSmallRAW1SmallNormalJPEG.
        /// </summary>
        public static string imageQualityMiddleRawSmallRAW1SmallNormalJPEG {
            get {
                return ResourceManager.GetString("imageQualityMiddleRawSmallRAW1SmallNormalJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityRAW.
        /// </summary>
        public static string imageQualityRAW {
            get {
                return ResourceManager.GetString("imageQualityRAW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityRAWLargeFineJPEG.
        /// </summary>
        public static string imageQualityRAWLargeFineJPEG {
            get {
                return ResourceManager.GetString("imageQualityRAWLargeFineJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityRAWLargeJPEG.
        /// </summary>
        public static string imageQualityRAWLargeJPEG {
            get {
                return ResourceManager.GetString("imageQualityRAWLargeJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityRAWLargeNormalJPEG.
        /// </summary>
        public static string imageQualityRAWLargeNormalJPEG {
            get {
                return ResourceManager.GetString("imageQualityRAWLargeNormalJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityRAWMiddle1JPEG.
        /// </summary>
        public static string imageQualityRAWMiddle1JPEG {
            get {
                return ResourceManager.GetString("imageQualityRAWMiddle1JPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityRAWMiddle2JPEG.
        /// </summary>
        public static string imageQualityRAWMiddle2JPEG {
            get {
                return ResourceManager.GetString("imageQualityRAWMiddle2JPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityRAWMiddleFineJPEG.
        /// </summary>
        public static string imageQualityRAWMiddleFineJPEG {
            get {
                return ResourceManager.GetString("imageQualityRAWMiddleFineJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityRAWMiddleNormalJPEG.
        /// </summary>
        public static string imageQualityRAWMiddleNormalJPEG {
            get {
                return ResourceManager.GetString("imageQualityRAWMiddleNormalJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityRAWSmallFine.
        /// </summary>
        public static string imageQualityRAWSmallFine {
            get {
                return ResourceManager.GetString("imageQualityRAWSmallFine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityRAWSmallJPEG.
        /// </summary>
        public static string imageQualityRAWSmallJPEG {
            get {
                return ResourceManager.GetString("imageQualityRAWSmallJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualityRAWSmallNormalJPEG.
        /// </summary>
        public static string imageQualityRAWSmallNormalJPEG {
            get {
                return ResourceManager.GetString("imageQualityRAWSmallNormalJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualitySmallFineJPEG.
        /// </summary>
        public static string imageQualitySmallFineJPEG {
            get {
                return ResourceManager.GetString("imageQualitySmallFineJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualitySmallNormalJPEG.
        /// </summary>
        public static string imageQualitySmallNormalJPEG {
            get {
                return ResourceManager.GetString("imageQualitySmallNormalJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualitySmallRAWLargeJPEG.
        /// </summary>
        public static string imageQualitySmallRAWLargeJPEG {
            get {
                return ResourceManager.GetString("imageQualitySmallRAWLargeJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualitySmallRAWMiddle1JPEG.
        /// </summary>
        public static string imageQualitySmallRAWMiddle1JPEG {
            get {
                return ResourceManager.GetString("imageQualitySmallRAWMiddle1JPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualitySmallRAWMiddle2JPEG.
        /// </summary>
        public static string imageQualitySmallRAWMiddle2JPEG {
            get {
                return ResourceManager.GetString("imageQualitySmallRAWMiddle2JPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualitySmallRAWSmallJPEG.
        /// </summary>
        public static string imageQualitySmallRAWSmallJPEG {
            get {
                return ResourceManager.GetString("imageQualitySmallRAWSmallJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualitySmallRAWSmallRAW2.
        /// </summary>
        public static string imageQualitySmallRAWSmallRAW2 {
            get {
                return ResourceManager.GetString("imageQualitySmallRAWSmallRAW2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualitySmallRAWSmallRAW2LargeFineJPEG.
        /// </summary>
        public static string imageQualitySmallRAWSmallRAW2LargeFineJPEG {
            get {
                return ResourceManager.GetString("imageQualitySmallRAWSmallRAW2LargeFineJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualitySmallRAWSmallRAW2LargeNormalJPEG.
        /// </summary>
        public static string imageQualitySmallRAWSmallRAW2LargeNormalJPEG {
            get {
                return ResourceManager.GetString("imageQualitySmallRAWSmallRAW2LargeNormalJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualitySmallRAWSmallRAW2MiddleFineJPEG.
        /// </summary>
        public static string imageQualitySmallRAWSmallRAW2MiddleFineJPEG {
            get {
                return ResourceManager.GetString("imageQualitySmallRAWSmallRAW2MiddleFineJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualitySmallRAWSmallRAW2MiddleNormalJPEG.
        /// </summary>
        public static string imageQualitySmallRAWSmallRAW2MiddleNormalJPEG {
            get {
                return ResourceManager.GetString("imageQualitySmallRAWSmallRAW2MiddleNormalJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualitySmallRAWSmallRAW2SmallFineJPEG.
        /// </summary>
        public static string imageQualitySmallRAWSmallRAW2SmallFineJPEG {
            get {
                return ResourceManager.GetString("imageQualitySmallRAWSmallRAW2SmallFineJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à imageQualitySmallRAWSmallRAW2SmallNormalJPEG.
        /// </summary>
        public static string imageQualitySmallRAWSmallRAW2SmallNormalJPEG {
            get {
                return ResourceManager.GetString("imageQualitySmallRAWSmallRAW2SmallNormalJPEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à pictureStyleFaithful.
        /// </summary>
        public static string pictureStyleFaithful {
            get {
                return ResourceManager.GetString("pictureStyleFaithful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à pictureStyleLandscape.
        /// </summary>
        public static string pictureStyleLandscape {
            get {
                return ResourceManager.GetString("pictureStyleLandscape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à pictureStyleMonochrome.
        /// </summary>
        public static string pictureStyleMonochrome {
            get {
                return ResourceManager.GetString("pictureStyleMonochrome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à pictureStyleNeutral.
        /// </summary>
        public static string pictureStyleNeutral {
            get {
                return ResourceManager.GetString("pictureStyleNeutral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à pictureStylePC1.
        /// </summary>
        public static string pictureStylePC1 {
            get {
                return ResourceManager.GetString("pictureStylePC1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à pictureStylePC2.
        /// </summary>
        public static string pictureStylePC2 {
            get {
                return ResourceManager.GetString("pictureStylePC2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à pictureStylePC3.
        /// </summary>
        public static string pictureStylePC3 {
            get {
                return ResourceManager.GetString("pictureStylePC3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à pictureStylePortrait.
        /// </summary>
        public static string pictureStylePortrait {
            get {
                return ResourceManager.GetString("pictureStylePortrait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à pictureStyleStandard.
        /// </summary>
        public static string pictureStyleStandard {
            get {
                return ResourceManager.GetString("pictureStyleStandard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à pictureStyleUser1.
        /// </summary>
        public static string pictureStyleUser1 {
            get {
                return ResourceManager.GetString("pictureStyleUser1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à pictureStyleUser2.
        /// </summary>
        public static string pictureStyleUser2 {
            get {
                return ResourceManager.GetString("pictureStyleUser2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à pictureStyleUser3.
        /// </summary>
        public static string pictureStyleUser3 {
            get {
                return ResourceManager.GetString("pictureStyleUser3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à CR2.
        /// </summary>
        public static string strCR2 {
            get {
                return ResourceManager.GetString("strCR2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à CRW.
        /// </summary>
        public static string strCRW {
            get {
                return ResourceManager.GetString("strCRW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fine.
        /// </summary>
        public static string strFine {
            get {
                return ResourceManager.GetString("strFine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Jpeg.
        /// </summary>
        public static string strJpeg {
            get {
                return ResourceManager.GetString("strJpeg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Standard.
        /// </summary>
        public static string strLossLess {
            get {
                return ResourceManager.GetString("strLossLess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Normal.
        /// </summary>
        public static string strNormal {
            get {
                return ResourceManager.GetString("strNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à RAW.
        /// </summary>
        public static string strRaw {
            get {
                return ResourceManager.GetString("strRaw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à SuperFine.
        /// </summary>
        public static string strSuperFine {
            get {
                return ResourceManager.GetString("strSuperFine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unknown.
        /// </summary>
        public static string strUnknown {
            get {
                return ResourceManager.GetString("strUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à whiteBalanceAuto.
        /// </summary>
        public static string whiteBalanceAuto {
            get {
                return ResourceManager.GetString("whiteBalanceAuto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à whiteBalanceCloudy.
        /// </summary>
        public static string whiteBalanceCloudy {
            get {
                return ResourceManager.GetString("whiteBalanceCloudy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à whiteBalanceColorTemp.
        /// </summary>
        public static string whiteBalanceColorTemp {
            get {
                return ResourceManager.GetString("whiteBalanceColorTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à whiteBalanceCustom.
        /// </summary>
        public static string whiteBalanceCustom {
            get {
                return ResourceManager.GetString("whiteBalanceCustom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à whiteBalanceDaylight.
        /// </summary>
        public static string whiteBalanceDaylight {
            get {
                return ResourceManager.GetString("whiteBalanceDaylight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à whiteBalanceFlash.
        /// </summary>
        public static string whiteBalanceFlash {
            get {
                return ResourceManager.GetString("whiteBalanceFlash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à whiteBalanceFluorescent.
        /// </summary>
        public static string whiteBalanceFluorescent {
            get {
                return ResourceManager.GetString("whiteBalanceFluorescent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à whiteBalancePC5Click.
        /// </summary>
        public static string whiteBalancePC5Click {
            get {
                return ResourceManager.GetString("whiteBalancePC5Click", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à whiteBalancePCSet1.
        /// </summary>
        public static string whiteBalancePCSet1 {
            get {
                return ResourceManager.GetString("whiteBalancePCSet1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à whiteBalancePCSet2.
        /// </summary>
        public static string whiteBalancePCSet2 {
            get {
                return ResourceManager.GetString("whiteBalancePCSet2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à whiteBalancePCSet3.
        /// </summary>
        public static string whiteBalancePCSet3 {
            get {
                return ResourceManager.GetString("whiteBalancePCSet3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à whiteBalanceShade.
        /// </summary>
        public static string whiteBalanceShade {
            get {
                return ResourceManager.GetString("whiteBalanceShade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à whiteBalanceTungsten.
        /// </summary>
        public static string whiteBalanceTungsten {
            get {
                return ResourceManager.GetString("whiteBalanceTungsten", resourceCulture);
            }
        }
    }
}
