/*
 * Runs one memory management action on the controller the polling service currently holds, the
 * action chosen in the view model as what to do and what to work on. The can-execute method checks
 * the device, connection, ranges and file. The execute method then picks the file through
 * ActionFile and dispatches on option and action, filling ResultsReport, which it empties first.
 * Memories travel as semicolon-separated CSV lines, the application as JSON, firmware as raw bytes
 * whose version comes from the file name. After each run the connection controller, if given, is
 * refreshed and the view shows the report.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement
{
    /// <summary>
    /// Saves the connected controller's memory ranges or application to a file and restores them
    /// from one; writes a firmware file. Each action ends in a report.
    /// </summary>
    public class MemoryManagementController : BaseController<IMemoryManagementView>
    {
        /// <summary>
        /// Written before each address in a memory file; since "%MW" starts with "%M", restoring
        /// must test the word prefix before the bit prefix.
        /// </summary>
        private const string BitPrefix = "%M";
        private const string WordPrefix = "%MW";

        /// <summary>
        /// Null when the parameterless constructor is used; the refresh after each action is then
        /// skipped.
        /// </summary>
        private readonly ConnectionController _connectionController;

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryManagementController"/> class.
        /// </summary>
        public MemoryManagementController()
        {
            this.MemoryManagementVm = new MemoryManagementViewModel();
            // The same list instance is kept for the controller's life and emptied at the start of
            // each run, so a view bound to it keeps seeing it.
            this.ResultsReport = new List<ReportMessage>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryManagementController"/> class.
        /// </summary>
        public MemoryManagementController(ConnectionController connectionController)
            : this()
        {
            this._connectionController = connectionController;
        }

        /// <summary>Gets what the page edits.</summary>
        public MemoryManagementViewModel MemoryManagementVm { get; private set; }

        /// <summary>Gets the report of the last action.</summary>
        public List<ReportMessage> ResultsReport { get; private set; }

        private static IPlcDevice Device
        {
            // Read from the polling service on every access, so each command sees the device of
            // the moment, which may be null.
            get { return ConnectionPollingService.Instance.Device; }
        }

        /// <summary>
        /// Tells whether the chosen action can run: a controller connected and free, valid ranges
        /// for the memories, and its file chosen.
        /// </summary>
        public bool MemoryManagementActionCommandCanExecute()
        {
            var vm = this.MemoryManagementVm;
            var context = Entities.SoMachineBasicContext.Instance.ApplicationContext;
            // Nothing may run without a device, an open connection, no other operation in progress
            // and an action chosen.
            if (Device == null || !context.IsConnected || context.OperationInProgress || vm.SelectedAction == null)
            {
                return false;
            }

            // The ranges only matter when memories are saved or restored; program and firmware
            // actions ignore them.
            if (vm.SelectedAction.Option == MemoryOptionTypeEnum.Memories && (!vm.IsBitRangeValid || !vm.IsWordRangeValid))
            {
                return false;
            }

            // Either the action's file already exists (restore, firmware, or a backup over an
            // existing file), or a backup names a new file in an existing folder with a non-blank
            // name.
            return File.Exists(this.ActionFile() ?? string.Empty) || (vm.SelectedAction.Action == MemoryActionTypeEnum.Backup
                && Directory.Exists(vm.FolderPath ?? string.Empty) && !string.IsNullOrWhiteSpace(vm.FileName));
        }

        /// <summary>
        /// Runs the chosen action and shows its report.
        /// </summary>
        public void MemoryManagementActionCommandExecute()
        {
            var action = this.MemoryManagementVm.SelectedAction;
            var file = this.ActionFile();
            // Emptied first so the report shows only this run's lines.
            this.ResultsReport.Clear();
            try
            {
                switch (action.Option)
                {
                    case MemoryOptionTypeEnum.Memories:
                        if (action.Action == MemoryActionTypeEnum.Backup)
                        {
                            this.BackupMemories(file);
                        }
                        else
                        {
                            this.RestoreMemories(file);
                        }

                        break;
                    case MemoryOptionTypeEnum.Program:
                        if (action.Action == MemoryActionTypeEnum.Backup)
                        {
                            if (Device.Application != null)
                            {
                                // The application is written as JSON only when the device returns
                                // one; otherwise no file is written and an error line is added
                                // instead.
                                File.WriteAllText(file, JsonSerializer.Serialize(Device.Application));
                            }

                            this.Add(Device.Application != null ? DeviceMessageLevel.Information : DeviceMessageLevel.Error,
                                Device.Application != null ? file : CommissioningTexts.Get("lblCannotBeTransferred"));
                        }
                        else
                        {
                            var application = JsonSerializer.Deserialize<PlcApplication>(File.ReadAllText(file));
                            // A file holding the JSON literal null deserializes to null, and the
                            // short-circuit then reports an error without calling Download.
                            var accepted = application != null && Device.Download(application);
                            this.Add(accepted ? DeviceMessageLevel.Information : DeviceMessageLevel.Error,
                                accepted ? file : CommissioningTexts.Get("lblCannotBeTransferred"));
                        }

                        break;
                    // Reached for the firmware option; the version must be readable from the file
                    // name, otherwise nothing is written and an error is reported.
                    default:
                        var version = VersioningController.GetFirmwareVersion(file);
                        var updated = version != null && Device.UpdateFirmware(version.ToString(), File.ReadAllBytes(file));
                        this.Add(updated ? DeviceMessageLevel.Information : DeviceMessageLevel.Error,
                            updated ? CommissioningTexts.Get("FirmwareLabel") + " " + Device.FirmwareVersion : CommissioningTexts.Get("lblCannotBeTransferred"));
                        break;
                }
            }
            catch (Exception exception) when (exception is IOException || exception is JsonException || exception is UnauthorizedAccessException || exception is ArgumentOutOfRangeException)
            {
                // Only these four exception types become a report line; any other propagates,
                // skipping the refresh and the report below.
                this.Add(DeviceMessageLevel.Error, exception.Message);
            }

            if (this._connectionController != null)
            {
                // Runs after every handled action, whether it succeeded or not.
                this._connectionController.Refresh();
            }

            if (this.AttachedView != null)
            {
                this.AttachedView.ShowReport(file);
            }
        }

        /// <summary>Tells whether there is anything to reset.</summary>
        public bool ResetCommandCanExecute()
        {
            var vm = this.MemoryManagementVm;
            // True when any file is set or a range is not the full memory; for instance, with a
            // MemoryBitMax of 512, FirstBit 0 and LastBit 511 count as untouched.
            return vm.FolderPath != null || vm.FileName != null || vm.SourceFile != null || vm.FirmwareFile != null
                || vm.FirstBit != 0 || vm.LastBit != vm.MemoryBitMax - 1 || vm.FirstWord != 0 || vm.LastWord != vm.MemoryWordMax - 1;
        }

        /// <summary>Forgets the files chosen and makes the ranges the whole memory.</summary>
        public void ResetCommandExecute()
        {
            var vm = this.MemoryManagementVm;
            vm.FolderPath = null;
            vm.FileName = null;
            vm.SourceFile = null;
            vm.FirmwareFile = null;
            vm.ResetRanges();
        }

        /// <summary>Files can be chosen unless an operation runs.</summary>
        public bool ChangeFilePathCommandCanExecute()
        {
            return !Entities.SoMachineBasicContext.Instance.ApplicationContext.OperationInProgress;
        }

        /// <summary>Asks for the file to restore, of the kind of the chosen action.</summary>
        public void ChangeFilePathCommandExecute()
        {
            // The source file of a memory restore is a CSV file; every other kind is JSON.
            var filter = this.MemoryManagementVm.SelectedAction.Option == MemoryOptionTypeEnum.Memories ? "CSV (*.csv)|*.csv" : "JSON (*.json)|*.json";
            var path = this.AttachedView.GetSourceFile(filter);
            // A null path means the user cancelled, so the previous choice is kept.
            if (path != null)
            {
                this.MemoryManagementVm.SourceFile = path;
            }
        }

        /// <summary>Asks for the folder of the backup.</summary>
        public void ChangeFolderPathCommandExecute()
        {
            var path = this.AttachedView.GetFolder();
            if (path != null)
            {
                this.MemoryManagementVm.FolderPath = path;
            }
        }

        /// <summary>Firmware files can be chosen unless an operation runs.</summary>
        public bool ChangeFirmwarePathCommandCanExecute()
        {
            return this.ChangeFilePathCommandCanExecute();
        }

        /// <summary>Asks for the firmware file.</summary>
        public void ChangeFirmwarePathCommandExecute()
        {
            var path = this.AttachedView.GetFirmwareFile();
            if (path != null)
            {
                this.MemoryManagementVm.FirmwareFile = path;
            }
        }

        /// <summary>The report can always be closed.</summary>
        public bool CloseCommandCanExecute()
        {
            return true;
        }

        /// <summary>Closes the report.</summary>
        public void CloseCommandExecute()
        {
            this.AttachedView.CloseView();
        }

        /// <summary>
        /// Firmware actions use the firmware file whether backing up or restoring, restores use the
        /// source file, and backups combine folder and name, giving null if either is missing.
        /// </summary>
        private string ActionFile()
        {
            var vm = this.MemoryManagementVm;
            if (vm.SelectedAction == null)
            {
                return null;
            }

            if (vm.SelectedAction.Option == MemoryOptionTypeEnum.Firmware)
            {
                return vm.FirmwareFile;
            }

            if (vm.SelectedAction.Action == MemoryActionTypeEnum.Restore)
            {
                return vm.SourceFile;
            }

            // With folder "backups" and name "m.csv", Path.Combine gives "backups" followed by the
            // platform separator and "m.csv".
            return vm.FolderPath != null && vm.FileName != null ? Path.Combine(vm.FolderPath, vm.FileName) : null;
        }

        private void BackupMemories(string file)
        {
            var vm = this.MemoryManagementVm;
            // Both ends of each range are included: FirstBit 10 and LastBit 19 read 10 bits
            // starting at %M10.
            var bits = Device.ReadBits(vm.FirstBit, vm.LastBit - vm.FirstBit + 1);
            var words = Device.ReadWords(vm.FirstWord, vm.LastWord - vm.FirstWord + 1);
            // Bit lines come first, then word lines, each as address;value; bits are written as 1
            // or 0 and words in the invariant culture, as in "%M10;1" and "%MW0;42".
            var lines = bits.Select((b, i) => BitPrefix + (vm.FirstBit + i) + ";" + (b ? "1" : "0"))
                .Concat(words.Select((w, i) => WordPrefix + (vm.FirstWord + i) + ";" + w.ToString(CultureInfo.InvariantCulture)));
            File.WriteAllLines(file, lines);
            // Reports the counts read, such as "10 %M, 5 %MW".
            this.Add(DeviceMessageLevel.Information, string.Format(CultureInfo.InvariantCulture, "{0} {1}, {2} {3}", bits.Length, BitPrefix, words.Length, WordPrefix));
        }

        /// <summary>
        /// Writes the values of a memory file that lie in the ranges; reports the lines out of the
        /// ranges and those that can't be read.
        /// </summary>
        private void RestoreMemories(string file)
        {
            var vm = this.MemoryManagementVm;
            int bitCount = 0, wordCount = 0, lineNumber = 0;
            // The line number counts from 1 and is reported with each rejected or skipped line.
            foreach (var line in File.ReadAllLines(file))
            {
                lineNumber++;
                // A valid line splits into exactly two parts: address and value.
                var parts = line.Split(';');
                int index;
                ushort value;
                var isWord = parts.Length == 2 && parts[0].StartsWith(WordPrefix, StringComparison.Ordinal);
                var isBit = !isWord && parts.Length == 2 && parts[0].StartsWith(BitPrefix, StringComparison.Ordinal);
                // NumberStyles.None rejects signs, spaces and separators, so "%M 5;1", "%MW3;-1"
                // and "%MW3;70000" are errors, and so is "%M5;2", since bits take only 0 or 1.
                if ((!isWord && !isBit)
                    || !int.TryParse(parts[0].Substring(isWord ? WordPrefix.Length : BitPrefix.Length), NumberStyles.None, CultureInfo.InvariantCulture, out index)
                    || !ushort.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out value)
                    || (isBit && value > 1))
                {
                    this.Add(DeviceMessageLevel.Error, lineNumber + ": " + line);
                }
                else if (isBit ? index < vm.FirstBit || index > vm.LastBit : index < vm.FirstWord || index > vm.LastWord)
                {
                    this.Add(DeviceMessageLevel.Warning, lineNumber + ": " + line);
                }
                else if (isBit)
                {
                    // Each accepted line is written on its own, one value per device call.
                    Device.WriteBits(index, new[] { value == 1 });
                    bitCount++;
                }
                else
                {
                    Device.WriteWords(index, new[] { value });
                    wordCount++;
                }
            }

            // The counts include only the values written, not the rejected or skipped lines.
            this.Add(DeviceMessageLevel.Information, string.Format(CultureInfo.InvariantCulture, "{0} {1}, {2} {3}", bitCount, BitPrefix, wordCount, WordPrefix));
        }

        private void Add(DeviceMessageLevel level, string message)
        {
            this.ResultsReport.Add(new ReportMessage { Level = level, Message = message });
        }
    }
}
