/*
 * Navigates the program workspace to a given PLC address, bridges keyboard and clipboard actions
 * to the currently selected POU controller, and handles a few window-level events. ShowAddress
 * resolves the address to a PLC object and picks a program tree item type from it. It publishes a
 * tree-selection event, then calls UpdateViewModelAccordingToSelectedType, which refreshes the
 * displayed view and selects the matching data object. The ICopyService members forward to
 * SelectedPouController only while IsActive is set and that controller agrees. The key handlers
 * intercept Alt and Ctrl+D before anything else is passed to the editor.
 */
using System;
using System.Linq;
using System.Windows.Controls.Primitives;

using Microsoft.Practices.ServiceLocation;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Key = System.Windows.Input.Key;
using Monitoring = JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    public partial class ProgramWorkspacePresenter : ProgramWorkspaceController, ICopyService, IGrafcetPresenterManager
    {
        /// <summary>
        /// Selects the tree item type and data object for an address. When the address resolves to
        /// no PLC object and does not start with "%SCH", nothing is published and no view state
        /// changes; only the pending mapping prompt may have been shown.
        /// </summary>
        public void ShowAddress(string address)
        {
            // Pending mapping edits are offered to the user through the view before the selection
            // moves away, so they are not silently left behind by the navigation below.
            if (ApplyAllCommandCanExecute())
            {
                if (AttachedView != null)
                {
                    AttachedView.AskApplyMappingChanges();
                }
            }
            // Both values are set together in each branch that recognises the address; the final
            // block only runs when one of them did.
            bool applyChanges = false;
            ProgramTreeSelectionChangeEventArgs toPublish = null;
            // A resolved object takes the detailed paths below; a null result only leaves the
            // "%SCH" fallback further down.
            BasePlcObject plcObject = SoMachineBasicContext.Instance.PlcObjects.GetPlcObject(address, true);
            if (plcObject != null)
            {
                CustomSymbol customSymbol = plcObject as CustomSymbol;
                if (customSymbol != null)
                {
                    // A custom symbol is routed to the data exchange node, and its own Address,
                    // not the raw input string, is passed as the object to select.
                    SelectedProgramTreeItemType = ProgramTreeItemType.DataExchange;
                    toPublish = new ProgramTreeSelectionChangeEventArgs
                                    {
                                        ProgramTreeItemType = ProgramTreeItemType.DataExchange,
                                        SelectedViewModelObject = customSymbol.Address
                                    };
                    applyChanges = true;
                }
                else
                {
                    // Group 1 captures the letter prefix, allowing underscores, and group 3
                    // captures the first run of digits. For "%MW12" group 1 is "MW"; for "%mw5" it
                    // is "mw", which the upper-casing below turns into "MW". The pattern is not
                    // anchored, so the first "%" followed by letters and digits anywhere in the
                    // string is used.
                    Match match = Regex.Match(address, @"%(([A-Za-z]+_*)+)([0-9]+)", RegexOptions.IgnoreCase);
                    if (match.Success && match.Groups.Count > 1)
                    {
                        string memoryEntity = match.Groups[1].Value.ToUpperInvariant();

                        ProgramTreeItemType programTreeItemType;
                        var functionBlock = plcObject as IFunctionBlock;
                        // A function block whose element type has a known tree mapping takes
                        // precedence over the prefix switch, so the prefix is only the fallback
                        // for other objects.
                        if (functionBlock != null && ProgramTreeItemTypeHelper.TryGetTreeItemType(functionBlock.ProgramElementType, out programTreeItemType))
                        {
                            SelectedProgramTreeItemType = programTreeItemType;
                        }
                        else
                        {
                            // A prefix with no case here, for example one containing an
                            // underscore, leaves SelectedProgramTreeItemType at its previous
                            // value, and that old value is still published below.
                            switch (memoryEntity)
                            {
                                case "M":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.Variable;
                                    break;
                                case "MW":
                                case "MD":
                                case "MF":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.DataAddress;
                                    break;
                                case "KW":
                                case "KD":
                                case "KF":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.DataCst;
                                    break;
                                case "TM":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.Timer;
                                    break;
                                case "C":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.Counter;
                                    break;
                                case "FC":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.Function;
                                    break;
                                case "R":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.Register;
                                    break;
                                case "DR":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.DoubleRegister;
                                    break;
                                case "SBR":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.Subroutine;
                                    break;
                                case "SC":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.Stack;
                                    break;
                                case "SCH":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.SCHeader;
                                    break;
                                case "PID":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.PIDStructure;
                                    break;
                                case "MSG":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.MessageBlock;
                                    break;
                                // The three pulse generator prefixes share one tree type and
                                // differ only in SelectedPulseGeneratorType, which the view reads
                                // to tell them apart.
                                case "FREQGEN":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.PulseGeneratorFunctionBlock;
                                    SelectedPulseGeneratorType = PtoTypeEnum.Frequency;
                                    break;
                                case "PWM":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.PulseGeneratorFunctionBlock;
                                    SelectedPulseGeneratorType = PtoTypeEnum.Pwm;
                                    break;
                                case "PLS":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.PulseGeneratorFunctionBlock;
                                    SelectedPulseGeneratorType = PtoTypeEnum.Pulse;
                                    break;
                                case "HSC":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.HscFunctionBlock;
                                    break;
                                case "IWS":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.InputWordStatusRegister;
                                    break;
                                case "QWS":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.OutputWordStatusRegister;
                                    break;
                                case "QW":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.OutputAnalog;
                                    break;
                                case "IW":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.InputAnalog;
                                    break;
                                case "I":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.Input;
                                    break;
                                case "Q":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.Output;
                                    break;
                                case "S":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.System;
                                    break;
                                case "SW":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.SystemAnalog;
                                    break;
                                case "X":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.Stage;
                                    break;
                                case "MT":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.MacroStep;
                                    break;
                                case "IWE":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.ExtendedInputWordRegister;
                                    break;
                                case "QWE":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.ExtendedOutputWordRegister;
                                    break;
                                case "IWM":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.MappedInputWordRegister;
                                    break;
                                case "QWM":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.MappedOutputWordRegister;
                                    break;
                                case "IN":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.NetworkInput;
                                    break;
                                case "QN":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.NetworkOutput;
                                    break;
                                case "IWN":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.NetworkInputWordRegister;
                                    break;
                                case "QWN":
                                    SelectedProgramTreeItemType = ProgramTreeItemType.NetworkOutputWordRegister;
                                    break;
                            }
                        }
                        // OpenAssistant compares against SelectedMappingType before
                        // UpdateViewModelAccordingToSelectedType runs, so it is true when the new
                        // tree type differs from the current mapping type.
                        toPublish = new ProgramTreeSelectionChangeEventArgs
                                        {
                                            ProgramTreeItemType = SelectedProgramTreeItemType,
                                            OpenAssistant = SelectedMappingType != SelectedProgramTreeItemType
                                        };
                        applyChanges = true;
                    }
                    else if (address.StartsWith("PID"))
                    {
                        SelectedProgramTreeItemType = ProgramTreeItemType.PIDStructure;
                        toPublish = new ProgramTreeSelectionChangeEventArgs
                                        {
                                            ProgramTreeItemType = ProgramTreeItemType.PIDStructure,
                                            OpenAssistant = SelectedMappingType != SelectedProgramTreeItemType
                                        };
                        applyChanges = true;
                    }
                }
            }
            else if (address.StartsWith("%SCH"))
            {
                SelectedProgramTreeItemType = ProgramTreeItemType.SCHeader;
                toPublish = new ProgramTreeSelectionChangeEventArgs
                {
                    ProgramTreeItemType = ProgramTreeItemType.SCHeader,
                    OpenAssistant = SelectedMappingType != SelectedProgramTreeItemType
                };
                applyChanges = true;
            }
            if (applyChanges)
            {
                // The event is published before the view model update so that listeners see the
                // selection change first. The address is then used to pick the matching data
                // object.
                PresenterHelper.Publish<ProgramWorkspaceViewChangedEvent, ProgramTreeSelectionChangeEventArgs>(toPublish);
                UpdateViewModelAccordingToSelectedType(address);

                if (AttachedView != null)
                {
                    // The configuration area is expanded only when a view is attached, so a
                    // headless presenter can still navigate without failing.
                    AttachedView.ExpandConfiguration();
                }
            }
        }

        /// <summary>
        /// Refreshes the displayed view for the current tree type and, when an address is given,
        /// selects its data object. The address defaults to null, and in that case only the view
        /// refresh happens.
        /// </summary>
        public void UpdateViewModelAccordingToSelectedType(string address = null)
        {
            // The watch list is dropped when offline for every type outside this list. EventTask
            // and PeriodicTask are excluded here but not in the early return below, so those two
            // keep the watch list yet still get the view refresh.
            if (SelectedProgramTreeItemType != ProgramTreeItemType.IOScannerEditor &&
                SelectedProgramTreeItemType != ProgramTreeItemType.Symbol &&
                SelectedProgramTreeItemType != ProgramTreeItemType.DataType &&
                SelectedProgramTreeItemType != ProgramTreeItemType.TaskProgram &&
                SelectedProgramTreeItemType != ProgramTreeItemType.EIPClient &&
                SelectedProgramTreeItemType != ProgramTreeItemType.ModbusTCPClient &&
                SelectedProgramTreeItemType != ProgramTreeItemType.IOScannerInterface &&
                SelectedProgramTreeItemType != ProgramTreeItemType.EventTask &&
                SelectedProgramTreeItemType != ProgramTreeItemType.PeriodicTask &&
                !ApplicationContext.IsConnected)
            {
                WatchListController.SelectedWatchList = null;
            }

            // These editor-style types are not backed by the data object list, so none of the
            // search, view or selection updates below apply to them.
            if (SelectedProgramTreeItemType == ProgramTreeItemType.IOScannerEditor
                || SelectedProgramTreeItemType == ProgramTreeItemType.Symbol
                || SelectedProgramTreeItemType == ProgramTreeItemType.DataType
                || SelectedProgramTreeItemType == ProgramTreeItemType.TaskProgram
                || SelectedProgramTreeItemType == ProgramTreeItemType.EIPClient
                || SelectedProgramTreeItemType == ProgramTreeItemType.ModbusTCPClient
                || SelectedProgramTreeItemType == ProgramTreeItemType.IOScannerInterface)
            {
                return;
            }
            //Reset quicksearch criteria
            QuickSearch = string.Empty;

            // The displayed view and mapping type are updated before the list lookup, since the
            // lookup relies on AllDataObjectsVm for the now-selected type.
            UpdateDisplayedView();
            UpdateSelectedMappingType();

            if (!string.IsNullOrEmpty(address))
            {
                // The existing list is tried first; a hit is selected and returns early, which
                // avoids rebuilding the data objects.
                var selected = AllDataObjectsVm.FirstOrDefault(a => a.BaseObject.Address.Equals(address));
                if (selected != null)
                {
                    SelectedDataObjectVm = selected;
                    return;
                }
            }

            // The list is rebuilt only on a miss or when no address was given. A second lookup
            // then runs on the rebuilt list. If the address is still absent, SelectedDataObjectVm
            // is left as it was.
            UpdateDataObjectsViewModel();

            if (!string.IsNullOrEmpty(address))
            {
                var selected = AllDataObjectsVm.FirstOrDefault(a => a.BaseObject.Address.Equals(address));
                if (selected != null)
                {
                    SelectedDataObjectVm = selected;
                }
            }
        }

        /// <summary>
        /// Toggles the shortcut key overlay of an IL/Ladder editor on release of Left Alt. Other
        /// keys and other POU editors are ignored.
        /// </summary>
        public void ExternKeyCommand(KeyEventArgs e)
        {
            // The && binds tighter than ||. WPF reports a pressed Alt as Key.System with the real
            // key in SystemKey, so both forms of Left Alt are accepted.
            if (e.Key == Key.LeftAlt || e.Key == Key.System && e.SystemKey == Key.LeftAlt)
            {
                // Acting only on key-up makes one press and release toggle once; key repeat from
                // holding Alt does not flicker the overlay.
                if ((e.IsUp))
                {
                    e.Handled = true;
                    // The event is marked handled even when the selected POU is not an IL/Ladder
                    // controller, so Left Alt is consumed in both cases.
                    IlLadderController ilLadderController = SelectedPouController as IlLadderController;
                    if (ilLadderController != null)
                    {
                        ilLadderController.ShowShortcutKeys = !ilLadderController.ShowShortcutKeys; 
                    }
                }
            }
        }

        /// <summary>
        /// Only restores an existing trace popup to normal size. When none has been created, the
        /// call does nothing.
        /// </summary>
        public void OpenTraceView()
        {
            if (_traceViewPopupWindows != null)
            {
                _traceViewPopupWindows.WindowState = System.Windows.WindowState.Normal;
            }
        }

        #region ICopyService members

        /// <summary>
        /// Raising change notifications for the three getters makes bound UI re-read them after the
        /// clipboard content or the selected POU changes.
        /// </summary>
        public void RefreshClipboardTypes()
        {
            RaisePropertyChanged("GetHighestCopyType");
            RaisePropertyChanged("GetHighestCutType");
            RaisePropertyChanged("GetHighestPasteType");
        }

        /// <summary>
        /// The host sets this to mark this presenter as the active clipboard target. Every Can*
        /// check returns false while it is false.
        /// </summary>
        public bool IsActive { get; set; }

        #region Copy

        /// <summary>
        /// Each clipboard action re-checks its Can* condition, so a call from a command whose state
        /// is stale is ignored instead of reaching a null controller.
        /// </summary>
        public void Copy()
        {
            if (CanCopy())
            {
                SelectedPouController.Copy();
            }
        }

        /// <summary>
        /// Three conditions must all hold: the presenter is active, a POU is selected, and that POU
        /// reports that it can copy.
        /// </summary>
        public bool CanCopy()
        {
            return IsActive && SelectedPouController != null && SelectedPouController.CanCopy();
        }

        #endregion

        #region Cut

        public void Cut()
        {
            if (CanCut())
            {
                SelectedPouController.Cut();
            }
        }

        public bool CanCut()
        {
            return IsActive && SelectedPouController != null && SelectedPouController.CanCut();
        }

        #endregion

        #region Paste

        /// <summary>
        /// Paste follows the same guard pattern as Copy and Cut, delegating to the selected POU
        /// only when CanPaste is true.
        /// </summary>
        public void Paste()
        {
            if (CanPaste())
            {
                SelectedPouController.Paste();
            }
        }

        public bool CanPaste()
        {
            return IsActive && SelectedPouController != null && SelectedPouController.CanPaste();
        }

        #endregion

        /// <summary>
        /// Delegates to the selected POU controller and reports CopyType.None when no POU is
        /// selected.
        /// </summary>
        public JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService.CopyType GetHighestCopyType
        {
            get
            {
                if (SelectedPouController != null)
                {
                    return SelectedPouController.GetHighestCopyType;
                }

                return CopyType.None;
            }
        }

        /// <summary>
        /// Same delegation as the copy type getter, applied to cut.
        /// </summary>
        public JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService.CopyType GetHighestCutType
        {
            get
            {
                if (SelectedPouController != null)
                {
                    return SelectedPouController.GetHighestCutType;
                }

                return CopyType.None;
            }
        }

        /// <summary>
        /// Same delegation as the copy type getter, applied to paste.
        /// </summary>
        public JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService.CopyType GetHighestPasteType
        {
            get
            {
                if (SelectedPouController != null)
                {
                    return SelectedPouController.GetHighestPasteType;
                }

                return CopyType.None;
            }
        }

        #endregion

        /// <summary>
        /// Cancels an unfinished drawing in the selected ladder rung when the application loses
        /// focus. The null checks cover the cases where no IL/Ladder POU, no rung, or no rung view
        /// exists, and each of these makes the handler do nothing.
        /// </summary>
        private void OnApplicationLoseFocus(object sender, EventArgs e)
        {
            //If there is a link currently created by drawing, cancel this actions
            IlLadderController ilLadderController = SelectedPouController as IlLadderController;

            if (ilLadderController != null &&
                ilLadderController.SelectedRung != null &&
                ilLadderController.SelectedRung.AttachedView != null)
            {
                ilLadderController.SelectedRung.AttachedView.CancelDrawing();
            }
        }


        /// <summary>
        /// Ctrl+D on key-down converts every POU to another language: with Left Alt held it uses
        /// Languages[1], otherwise Languages[0]. Every other key, and Ctrl+D when configuration
        /// editing is not allowed, is passed to the selected POU editor.
        /// </summary>
        public void OnProgramEditorKeyUpOrDown(ProgramKeyEventArgs e)
        {
            if (e.IsDown && e.Key == Key.D)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (ApplicationContext.CanEditConfiguration)
                    {
                        // Keyboard.IsKeyDown reads the live keyboard state, not the event args, so
                        // the modifiers are sampled at the moment the D key goes down.
                        var newLanguage = Keyboard.IsKeyDown(Key.LeftAlt) ? RungController.Languages[1] : RungController.Languages[0];
                        ConvertAll(newLanguage);
                        // Marking the event handled and returning stops the shortcut from also
                        // reaching the POU editor, where D could otherwise act as normal input.
                        e.Handled = true;
                        return;
                    }
                }
            }

            // With no POU selected there is no editor to receive the key, so the event is dropped
            // and left unhandled.
            if (SelectedPouController != null)
            {
                OnSelectedPouControllerEditorKeyUpOrDown(e);
            }
        }
    }
}
