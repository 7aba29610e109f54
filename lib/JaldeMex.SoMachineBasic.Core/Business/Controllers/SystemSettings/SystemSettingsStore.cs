using System.IO;
using System.Text.Json;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    /// <summary>
    /// The settings of the application, kept in a file of the user's.
    /// </summary>
    public class SystemSettingsStore
    {
        private static SystemSettingsStore current = new SystemSettingsStore();

        public SystemSettingsStore()
        {
            this.General = new GeneralSettings();
            this.LadderEditor = new LadderEditorSettings();
            this.Configuration = new ConfigurationSettings();
        }

        /// <summary>
        /// Gets or sets the settings in use.
        /// </summary>
        public static SystemSettingsStore Current
        {
            get { return current; }
            set { current = value; }
        }

        /// <summary>
        /// Gets or sets the file the settings are saved to; null keeps them in memory only.
        /// </summary>
        public static string FilePath { get; set; }

        public GeneralSettings General { get; set; }

        public LadderEditorSettings LadderEditor { get; set; }

        public ConfigurationSettings Configuration { get; set; }

        /// <summary>
        /// Reads the settings of a file, or the default settings when there is no such file.
        /// </summary>
        public static SystemSettingsStore Load(string filePath)
        {
            FilePath = filePath;
            current = File.Exists(filePath)
                ? JsonSerializer.Deserialize<SystemSettingsStore>(File.ReadAllText(filePath))
                : new SystemSettingsStore();
            return current;
        }

        /// <summary>
        /// Writes the settings to their file.
        /// </summary>
        public void Save()
        {
            if (FilePath != null)
            {
                File.WriteAllText(FilePath, JsonSerializer.Serialize(this));
            }
        }
    }

    /// <summary>
    /// General settings: the language of the user interface.
    /// </summary>
    public class GeneralSettings : EntityBase
    {
        private string _language = "en";

        public string Language
        {
            get { return this._language; }
            set { this.SetValue(ref this._language, value, "Language"); }
        }
    }

    /// <summary>
    /// Settings of the ladder editor.
    /// </summary>
    public class LadderEditorSettings : EntityBase
    {
        private int _columnCount = 11;
        private string _shortcutSetName;
        private bool _keepSelectedTool;
        private bool _useOnlySymbols;

        public int ColumnCount
        {
            get { return this._columnCount; }
            set { this.SetValue(ref this._columnCount, value, "ColumnCount"); }
        }

        public string ShortcutSetName
        {
            get { return this._shortcutSetName; }
            set { this.SetValue(ref this._shortcutSetName, value, "ShortcutSetName"); }
        }

        public bool KeepSelectedTool
        {
            get { return this._keepSelectedTool; }
            set { this.SetValue(ref this._keepSelectedTool, value, "KeepSelectedTool"); }
        }

        public bool UseOnlySymbols
        {
            get { return this._useOnlySymbols; }
            set { this.SetValue(ref this._useOnlySymbols, value, "UseOnlySymbols"); }
        }
    }

    /// <summary>
    /// Settings of the configuration: the controller a new project starts with.
    /// </summary>
    public class ConfigurationSettings : EntityBase
    {
        private string _preferredPlc;

        public string PreferredPlc
        {
            get { return this._preferredPlc; }
            set { this.SetValue(ref this._preferredPlc, value, "PreferredPlc"); }
        }
    }
}
