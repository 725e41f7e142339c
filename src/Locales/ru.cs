namespace PocketRackO.Locales {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "3.0.0.0")]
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
                // Created lazily on first use; the resource base name must match the embedded
                // resource name exactly or every lookup fails.
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PocketRackO.Locales.ru", typeof(ru).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                // Null until set, and a null culture makes the ResourceManager use the current UI
                // culture.
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Проиграл!.
        /// </summary>
        internal static string LOST {
            get {
                // Shown to a player who lost the round.
                return ResourceManager.GetString("LOST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Игрок 2.
        /// </summary>
        internal static string mi2PlayerGame {
            get {
                return ResourceManager.GetString("mi2PlayerGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Игрок 3.
        /// </summary>
        internal static string mi3PlayerGame {
            get {
                return ResourceManager.GetString("mi3PlayerGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Игрок 4.
        /// </summary>
        internal static string mi4PlayerGame {
            get {
                return ResourceManager.GetString("mi4PlayerGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to О программе.
        /// </summary>
        internal static string miAbout {
            get {
                return ResourceManager.GetString("miAbout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сложность.
        /// </summary>
        internal static string miDifficulty {
            get {
                return ResourceManager.GetString("miDifficulty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сложная.
        /// </summary>
        internal static string miDifficultyAdvanced {
            get {
                return ResourceManager.GetString("miDifficultyAdvanced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Легкая.
        /// </summary>
        internal static string miDifficultyEasy {
            get {
                return ResourceManager.GetString("miDifficultyEasy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Нормальная.
        /// </summary>
        internal static string miDifficultyNormal {
            get {
                return ResourceManager.GetString("miDifficultyNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выход.
        /// </summary>
        internal static string miExit {
            get {
                return ResourceManager.GetString("miExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Язык.
        /// </summary>
        internal static string miLanguage {
            get {
                return ResourceManager.GetString("miLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PocketRackO.
        /// </summary>
        internal static string miMenu {
            get {
                return ResourceManager.GetString("miMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Новая классическая игра....
        /// </summary>
        internal static string miNewClassicGame {
            // The trailing ellipsis marks a menu item that opens a dialog.
            get {
                return ResourceManager.GetString("miNewClassicGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Новая игра.
        /// </summary>
        internal static string miNewGame {
            get {
                return ResourceManager.GetString("miNewGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Продолжить.
        /// </summary>
        internal static string miNextRound_Continue {
            // The two next-round captions share one menu item, chosen by game state.
            get {
                return ResourceManager.GetString("miNextRound_Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Следующий раунд.
        /// </summary>
        internal static string miNextRound_Next {
            get {
                return ResourceManager.GetString("miNextRound_Next", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Настройки....
        /// </summary>
        internal static string miOptions {
            get {
                return ResourceManager.GetString("miOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Скорость.
        /// </summary>
        internal static string miSpeed {
            get {
                return ResourceManager.GetString("miSpeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Быстрая.
        /// </summary>
        internal static string miSpeedFast {
            get {
                return ResourceManager.GetString("miSpeedFast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Обычная.
        /// </summary>
        internal static string miSpeedNormal {
            get {
                return ResourceManager.GetString("miSpeedNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Медленная.
        /// </summary>
        internal static string miSpeedSlow {
            get {
                return ResourceManager.GetString("miSpeedSlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выиграл!.
        /// </summary>
        internal static string WIN {
            get {
                // Shown to a player who won the round.
                return ResourceManager.GetString("WIN", resourceCulture);
            }
        }
    }
}
