namespace TelbeRo.PelleVio.Properties {

    /// <summary>
    ///    Ressource fortement typée.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, comme ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Retourne le gestionnaire de ressources mis en cache utilisé par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TelbeRo.PelleVio.Properties.Resources", typeof(Resources).Assembly);
                    resMan = temp;
                }
                return resMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes les
        ///   recherches de ressources à l'aide de cette classe de ressource fortement typée.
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
        
        public static string _Error {
            get {
                return "Error";
            }
        }
        
        public static string Description_of_circumstances {
            get {
                return "Description of circumstances:";
            }
        }
        
        public static string Details {
            get {
                return "Details";
            }
        }
        
        public static string Exception_message {
            get {
                return "Exception message:";
            }
        }
        
        public static string Hide_details {
            get {
                return "<< Hide details";
            }
        }
        
        public static global::System.Drawing.Bitmap OK16 {
            get {
                object obj = ResourceManager.GetObject("OK16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Show_details {
            get {
                return "Show details >>";
            }
        }
        
        public static string SQL_Server_is_unable_to_write_ {
            get {
                return "SQL Server is unable to write to the data file";
            }
        }
        
        public static string There_was_a_problem_while_tryi {
            get {
                return "There was a problem while trying to save your changes to the database. One pos" +
                    "sibility is that it is locked by another process. Another possibility...";
            }
        }
        
        public static string Unhandled_Gallevan_exception {
            get {
                return "Unhandled Gallevan exception";
            }
        }
        
        public static string Your_settings_have_become_corr {
            get {
                return "Your settings have become corrupted.\nGallevan will be restored to its factory" +
                    " settings.";
            }
        }
    }
}
