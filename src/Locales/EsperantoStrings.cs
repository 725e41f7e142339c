namespace PocketRackO.Locales {
    /// <summary>
    ///   Класс ресурсов со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом Settings (документ XSD) с помощью такого средства 
    // как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените свой XSD-файл, а затем снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class EsperantoStrings {
        private static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Stays null unless set, so lookups follow the thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EsperantoStrings() {
        }

        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // Same lazy pattern as the English class, but reading the eo resource set.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PocketRackO.Locales.eo", typeof(EsperantoStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на LOST.
        /// </summary>
        internal static string LOST {
            get {
                // Keys must match those in the English class so the same menu item resolves in
                // each language.
                return ResourceManager.GetString("LOST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на 2ludanto ludo. 
        /// </summary>
        internal static string mi2PlayerGame {
            get {
                // The three player-count strings match the 2 to 4 players the engine allows.
                return ResourceManager.GetString("mi2PlayerGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на 3ludanto ludo.
        /// </summary>
        internal static string mi3PlayerGame {
            get {
                return ResourceManager.GetString("mi3PlayerGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на 4ludanto ludo.
        /// </summary>
        internal static string mi4PlayerGame {
            get {
                return ResourceManager.GetString("mi4PlayerGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Pri.
        /// </summary>
        internal static string miAbout {
            get {
                // A missing key in this resource set returns null rather than throwing.
                return ResourceManager.GetString("miAbout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Ludnivelo.
        /// </summary>
        internal static string miDifficulty {
            get {
                return ResourceManager.GetString("miDifficulty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Aventurema.
        /// </summary>
        internal static string miDifficultyAdvanced {
            get {
                return ResourceManager.GetString("miDifficultyAdvanced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Facila.
        /// </summary>
        internal static string miDifficultyEasy {
            get {
                return ResourceManager.GetString("miDifficultyEasy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Normala.
        /// </summary>
        internal static string miDifficultyNormal {
            get {
                return ResourceManager.GetString("miDifficultyNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Rulteriro.
        /// </summary>
        internal static string miExit {
            get {
                return ResourceManager.GetString("miExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Lingvo.
        /// </summary>
        internal static string miLanguage {
            get {
                return ResourceManager.GetString("miLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Menuo.
        /// </summary>
        internal static string miMenu {
            get {
                return ResourceManager.GetString("miMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Nova Klasika Ludo.
        /// </summary>
        internal static string miNewClassicGame {
            get {
                return ResourceManager.GetString("miNewClassicGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Nova Ludo.
        /// </summary>
        internal static string miNewGame {
            get {
                return ResourceManager.GetString("miNewGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Daurigu.
        /// </summary>
        internal static string miNextRound_Continue {
            get {
                return ResourceManager.GetString("miNextRound_Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Sekva.
        /// </summary>
        internal static string miNextRound_Next {
            get {
                return ResourceManager.GetString("miNextRound_Next", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Elektebloj.
        /// </summary>
        internal static string miOptions {
            get {
                return ResourceManager.GetString("miOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Rapideco de Animacio.
        /// </summary>
        internal static string miSpeed {
            get {
                return ResourceManager.GetString("miSpeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Rapida.
        /// </summary>
        internal static string miSpeedFast {
            get {
                return ResourceManager.GetString("miSpeedFast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Normala.
        /// </summary>
        internal static string miSpeedNormal {
            get {
                return ResourceManager.GetString("miSpeedNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Malrapida.
        /// </summary>
        internal static string miSpeedSlow {
            get {
                return ResourceManager.GetString("miSpeedSlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на WIN.
        /// </summary>
        internal static string WIN {
            get {
                // WIN and LOST keys are kept identical across all language classes.
                return ResourceManager.GetString("WIN", resourceCulture);
            }
        }
    }
}
