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
    internal class EnglishStrings {
        /// <summary>
        /// Shared across all callers; holds the single manager built by ResourceManager.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Keeps the empty constructor from being flagged, since members are all static.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EnglishStrings() {
        }

        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Lazy creation means a wrong base name only surfaces when the first string is
                // read, not at startup.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The manager is created on first use and then reused; two threads arriving
                    // together may each build one, and the last assignment wins.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PocketRackO.Locales.en", typeof(EnglishStrings).Assembly);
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
                // Null here means every lookup follows the calling thread's current UI culture.
                return resourceCulture;
            }
            set {
                // Setting this changes the culture for every later lookup through this class, not
                // just the next one.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на LOST.
        /// </summary>
        internal static string LOST {
            get {
                // Each getter asks the manager by the literal key; renaming a key in the resource
                // file without regenerating makes this return null rather than fail to compile.
                return ResourceManager.GetString("LOST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на 2 player game.
        /// </summary>
        internal static string mi2PlayerGame {
            get {
                // The three player-count keys map to the 2, 3 and 4 player menu items; the engine
                // accepts exactly those counts.
                return ResourceManager.GetString("mi2PlayerGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на 3 player game.
        /// </summary>
        internal static string mi3PlayerGame {
            get {
                return ResourceManager.GetString("mi3PlayerGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на 4 player game.
        /// </summary>
        internal static string mi4PlayerGame {
            get {
                return ResourceManager.GetString("mi4PlayerGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на About.
        /// </summary>
        internal static string miAbout {
            get {
                return ResourceManager.GetString("miAbout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Game Level.
        /// </summary>
        internal static string miDifficulty {
            get {
                return ResourceManager.GetString("miDifficulty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Advanced.
        /// </summary>
        internal static string miDifficultyAdvanced {
            get {
                return ResourceManager.GetString("miDifficultyAdvanced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Easy.
        /// </summary>
        internal static string miDifficultyEasy {
            get {
                return ResourceManager.GetString("miDifficultyEasy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Normal.
        /// </summary>
        internal static string miDifficultyNormal {
            get {
                return ResourceManager.GetString("miDifficultyNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Exit.
        /// </summary>
        internal static string miExit {
            get {
                return ResourceManager.GetString("miExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Language.
        /// </summary>
        internal static string miLanguage {
            get {
                return ResourceManager.GetString("miLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Menu.
        /// </summary>
        internal static string miMenu {
            get {
                return ResourceManager.GetString("miMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на New Classic game.
        /// </summary>
        internal static string miNewClassicGame {
            get {
                return ResourceManager.GetString("miNewClassicGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на New game.
        /// </summary>
        internal static string miNewGame {
            get {
                return ResourceManager.GetString("miNewGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Continue.
        /// </summary>
        internal static string miNextRound_Continue {
            get {
                // Continue and Next are two labels for the same round-advance action.
                return ResourceManager.GetString("miNextRound_Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Next.
        /// </summary>
        internal static string miNextRound_Next {
            get {
                return ResourceManager.GetString("miNextRound_Next", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Options.
        /// </summary>
        internal static string miOptions {
            get {
                return ResourceManager.GetString("miOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Animation Speed.
        /// </summary>
        internal static string miSpeed {
            get {
                return ResourceManager.GetString("miSpeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Fast.
        /// </summary>
        internal static string miSpeedFast {
            get {
                return ResourceManager.GetString("miSpeedFast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Normal.
        /// </summary>
        internal static string miSpeedNormal {
            get {
                return ResourceManager.GetString("miSpeedNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Slow.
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
                // WIN and LOST pair with the round and game end outcomes shown to the human
                // player.
                return ResourceManager.GetString("WIN", resourceCulture);
            }
        }
    }
}
