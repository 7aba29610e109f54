using System;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection
{
    /// <summary>
    /// Versions of the connected controller: the functional level its firmware brings, that of
    /// its application, and whether the project and the application can go from one to the other.
    /// </summary>
    public class VersioningController : EntityBase
    {
        /// <summary>
        /// Extension of the firmware files.
        /// </summary>
        public const string FirmwareExtension = ".mfw";

        private readonly IManagementLevelService _managementLevelService;
        private bool _isPasswordUnlocked = true;
        private string _firmwareVersion;
        private string _connectedFirmwareVersion;
        private ManagementLevel _levelMaxPlc;
        private ManagementLevel _plcApplicationLevel;

        /// <summary>
        /// Initializes a new instance of the <see cref="VersioningController"/> class.
        /// </summary>
        public VersioningController(IManagementLevelService managementLevelService)
        {
            this._managementLevelService = managementLevelService;
        }

        /// <summary>
        /// Gets or sets the folder of the firmware files.
        /// </summary>
        public static string FirmwareFolder { get; set; }

        /// <summary>Gets or sets a value indicating whether the password of the application was given.</summary>
        public bool IsPasswordUnlocked
        {
            get { return this._isPasswordUnlocked; }
            set { this.SetValue(ref this._isPasswordUnlocked, value, "IsPasswordUnlocked"); }
        }

        /// <summary>Gets the firmware version of the controller, null when not connected.</summary>
        public string FirmwareVersion
        {
            get { return this._firmwareVersion; }
            private set { this.SetValue(ref this._firmwareVersion, value, "FirmwareVersion"); }
        }

        /// <summary>Gets the highest functional level the controller's firmware runs.</summary>
        public ManagementLevel LevelMaxPlc
        {
            get { return this._levelMaxPlc; }
        }

        /// <summary>Gets the highest functional level of the controller, as text.</summary>
        public string LevelMaxPlcString
        {
            get { return this._levelMaxPlc == ManagementLevel.Undefined ? string.Empty : this._levelMaxPlc.ToString(); }
        }

        /// <summary>Gets the functional level of the controller's application, Undefined when none.</summary>
        public ManagementLevel PlcApplicationLevel
        {
            get { return this._plcApplicationLevel; }
            private set { this.SetValue(ref this._plcApplicationLevel, value, "PlcApplicationLevel"); }
        }

        /// <summary>
        /// Gets the catalog version of the controller's application; for a controller without
        /// one, that of its firmware; null when not connected.
        /// </summary>
        public Version CatalogVersionPlcApplication
        {
            get
            {
                return this._plcApplicationLevel != ManagementLevel.Undefined
                    ? this._managementLevelService.GetCatalogVersionFromMntLevel(this._plcApplicationLevel)
                    : this._managementLevelService.GetCatalogVersionFromMntLevel(this._levelMaxPlc);
            }
        }

        /// <summary>Gets the highest functional level of the software.</summary>
        public ManagementLevel LevelMaxSoftware
        {
            get { return this._managementLevelService.GetManagementLevel(this._managementLevelService.GetCatalogVersionMax()); }
        }

        /// <summary>
        /// Reads the versions of a controller, or clears them for null.
        /// </summary>
        public void Update(IPlcDevice device)
        {
            Version firmware;
            this.FirmwareVersion = device != null ? device.FirmwareVersion : null;
            this._connectedFirmwareVersion = device != null ? device.FirmwareVersion : this._connectedFirmwareVersion;
            this.PlcApplicationLevel = device != null && device.Application != null ? device.Application.ManagementLevel : ManagementLevel.Undefined;
            var levelMax = device != null && Version.TryParse(device.FirmwareVersion, out firmware)
                ? this._managementLevelService.GetManagementLevel(firmware)
                : ManagementLevel.Undefined;
            if (levelMax != this._levelMaxPlc)
            {
                this._levelMaxPlc = levelMax;
                this.RaisePropertyChanged("LevelMaxPlc");
                this.RaisePropertyChanged("LevelMaxPlcString");
            }
        }

        /// <summary>
        /// Tells whether the controller's firmware runs an application of a functional level.
        /// </summary>
        public bool CanDownload(ManagementLevel projectLevel)
        {
            return this._levelMaxPlc != ManagementLevel.Undefined && projectLevel <= this._levelMaxPlc;
        }

        /// <summary>
        /// Tells whether the software reads the controller's application.
        /// </summary>
        public bool CanUpload()
        {
            return this._plcApplicationLevel != ManagementLevel.Undefined && this._plcApplicationLevel <= this.LevelMaxSoftware;
        }

        /// <summary>
        /// Gets the firmware file of the highest version in the firmware folder, when it is newer
        /// than the controller's (the last one connected: the update runs once disconnected); empty otherwise.
        /// </summary>
        public string GetMaxVersionFirmwarePath()
        {
            if (string.IsNullOrEmpty(FirmwareFolder) || !Directory.Exists(FirmwareFolder))
            {
                return string.Empty;
            }

            Version current;
            Version.TryParse(this._connectedFirmwareVersion ?? string.Empty, out current);
            var newest = Directory.GetFiles(FirmwareFolder, "*" + FirmwareExtension)
                .Select(f => new { Path = f, Version = GetFirmwareVersion(f) })
                .Where(f => f.Version != null && (current == null || f.Version > current))
                .OrderByDescending(f => f.Version)
                .FirstOrDefault();
            return newest != null ? newest.Path : string.Empty;
        }

        /// <summary>
        /// Reads the version in a firmware file's name (NAME_V1.2.3.4.mfw), null when there is none.
        /// </summary>
        public static Version GetFirmwareVersion(string path)
        {
            var name = Path.GetFileNameWithoutExtension(path ?? string.Empty);
            var index = name.LastIndexOf("_V", StringComparison.OrdinalIgnoreCase);
            Version version;
            return index >= 0 && Version.TryParse(name.Substring(index + 2), out version) ? version : null;
        }
    }
}
