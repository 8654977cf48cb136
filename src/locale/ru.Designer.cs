namespace PocketPazaak.locale {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ru {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ru() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PocketPazaak.locale.ru", typeof(ru).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AboutDialog {
            get {
                return ResourceManager.GetString("AboutDialog", resourceCulture);
            }
        }
        
        internal static string BUYCARDS {
            get {
                return ResourceManager.GetString("BUYCARDS", resourceCulture);
            }
        }
        
        internal static string CUSTOM {
            get {
                return ResourceManager.GetString("CUSTOM", resourceCulture);
            }
        }
        
        internal static string CustomGameDialog {
            get {
                return ResourceManager.GetString("CustomGameDialog", resourceCulture);
            }
        }
        
        internal static string ENDTURN {
            get {
                return ResourceManager.GetString("ENDTURN", resourceCulture);
            }
        }
        
        internal static string LOSEMATCH {
            get {
                return ResourceManager.GetString("LOSEMATCH", resourceCulture);
            }
        }
        
        internal static string LOSESET {
            get {
                return ResourceManager.GetString("LOSESET", resourceCulture);
            }
        }
        
        internal static string miAbout {
            get {
                return ResourceManager.GetString("miAbout", resourceCulture);
            }
        }
        
        internal static string miAutoturnIfLessThan10 {
            get {
                return ResourceManager.GetString("miAutoturnIfLessThan10", resourceCulture);
            }
        }
        
        internal static string miCancel {
            get {
                return ResourceManager.GetString("miCancel", resourceCulture);
            }
        }
        
        internal static string miCantina {
            get {
                return ResourceManager.GetString("miCantina", resourceCulture);
            }
        }
        
        internal static string miCustomGame {
            get {
                return ResourceManager.GetString("miCustomGame", resourceCulture);
            }
        }
        
        internal static string miExit {
            get {
                return ResourceManager.GetString("miExit", resourceCulture);
            }
        }
        
        internal static string miLanguage {
            get {
                return ResourceManager.GetString("miLanguage", resourceCulture);
            }
        }
        
        internal static string miMenu {
            get {
                return ResourceManager.GetString("miMenu", resourceCulture);
            }
        }
        
        internal static string miOptions {
            get {
                return ResourceManager.GetString("miOptions", resourceCulture);
            }
        }
        
        internal static string miQuickGame {
            get {
                return ResourceManager.GetString("miQuickGame", resourceCulture);
            }
        }
        
        internal static string miSounds {
            get {
                return ResourceManager.GetString("miSounds", resourceCulture);
            }
        }
        
        internal static string miStart {
            get {
                return ResourceManager.GetString("miStart", resourceCulture);
            }
        }
        
        internal static string PLAYER {
            get {
                return ResourceManager.GetString("PLAYER", resourceCulture);
            }
        }
        
        internal static string RANDOM {
            get {
                return ResourceManager.GetString("RANDOM", resourceCulture);
            }
        }
        
        internal static string SAME_HAND {
            get {
                return ResourceManager.GetString("SAME_HAND", resourceCulture);
            }
        }
        
        internal static string SAME_SIDEDECK {
            get {
                return ResourceManager.GetString("SAME_SIDEDECK", resourceCulture);
            }
        }
        
        internal static string SELECT {
            get {
                return ResourceManager.GetString("SELECT", resourceCulture);
            }
        }
        
        internal static string SELECT_OPPONENT_SIDEDECK {
            get {
                return ResourceManager.GetString("SELECT_OPPONENT_SIDEDECK", resourceCulture);
            }
        }
        
        internal static string SELECT_YOUR_SIDEDECK {
            get {
                return ResourceManager.GetString("SELECT_YOUR_SIDEDECK", resourceCulture);
            }
        }
        
        internal static string SELLCARDS {
            get {
                return ResourceManager.GetString("SELLCARDS", resourceCulture);
            }
        }
        
        internal static string SIDEDECK {
            get {
                return ResourceManager.GetString("SIDEDECK", resourceCulture);
            }
        }
        
        internal static string SIDEDECK_LEVEL {
            get {
                return ResourceManager.GetString("SIDEDECK_LEVEL", resourceCulture);
            }
        }
        
        internal static string SidedeckSelectDialog {
            get {
                return ResourceManager.GetString("SidedeckSelectDialog", resourceCulture);
            }
        }
        
        internal static string STAND {
            get {
                return ResourceManager.GetString("STAND", resourceCulture);
            }
        }
        
        internal static string START {
            get {
                return ResourceManager.GetString("START", resourceCulture);
            }
        }
        
        internal static string TIE {
            get {
                return ResourceManager.GetString("TIE", resourceCulture);
            }
        }
        
        internal static string VIEWDECK {
            get {
                return ResourceManager.GetString("VIEWDECK", resourceCulture);
            }
        }
        
        internal static string WINMATCH {
            get {
                return ResourceManager.GetString("WINMATCH", resourceCulture);
            }
        }
        
        internal static string WINSET {
            get {
                return ResourceManager.GetString("WINSET", resourceCulture);
            }
        }
    }
}
