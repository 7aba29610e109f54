/*
 * Builds the presenter's two trees, then connects the presenter to the program workspace, the
 * project hardware, the application context and workspace events. The application tree gets CPU
 * behaviour and the MAST, FAST, event and free task nodes. MAST is filled from the project's MAST
 * POUs through their workspace controllers, and the subroutine and event trees are refreshed once
 * all five task nodes exist. The toolbox tree gets twelve fixed top-level nodes, from debugging
 * and watch lists through object categories and blocks to cross references, symbols and memory
 * consumption. Most handlers and subscriptions are attached after both trees are built.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Windows;
    using Microsoft.Practices.ServiceLocation;
    using Resources;
    using Helpers;
    using Business.Controllers;
    using Business.Controllers.BaseControllers;
    using Business.Controllers.ApplicationContext;
    using Business.Controllers.CommonView;
    using Business.Controllers.ModuleProgramTree;
    using Business.Controllers.ModuleProgramWorkspace;
    using Business.Controllers.ModuleProgramWorkspace.Mapping;
    using Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
    using Common.CommonCore.CopyService;
    using Common.CommonCore.UndoRedo;
    using HardwareIcons = Resources.HardwareIcons;
    using Entities.Program.NewProgramModel.Pou;
    using Entities.Program.NewProgramModel.Pou.Grafcet;
    using Entities.Program.NewProgramModel.Pou.IlLadder;
    using Entities.PLCObjects.DeviceEntities;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
    using Presenters.Common;
    using ProgramTreeView;
    using ViewModels;

    /// <summary>
    /// Controller to display the IL Tree
    /// </summary>
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {
        #region Constructors

        /// <summary>
        /// Construction needs ServiceLocator.Current to resolve an IProgramWorkspaceController;
        /// Common Service Locator throws ActivationException when it cannot. It also needs
        /// CurrentProject with a software configuration and a hardware configuration that has a PLC
        /// and CPU. A missing part surfaces as an exception partway through, leaving some trees
        /// built and some handlers attached.
        /// </summary>
        public ProgramTreePresenter()
        {
            // The presenter registers as a copy service before any of its fields are set, so the
            // copy manager has it from the very start of construction.
            CopyManager.AddCopyService(this);
            // The workspace controller is resolved once and kept. The MAST loop asks it for each
            // POU's controller, and the subscriptions at the end use its POU collection,
            // selection, watch-list controller and property changes. It must be resolved before
            // any of those steps.
            _programController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            // These three collections are created before any node or handler can touch them.
            // _applicationItemsList holds the application tree's top-level nodes in insertion
            // order.
            _applicationItemsList = new ObservableCollection<ITreeNodeViewModel>();
            _selectedPous = new ObservableCollection<PouController>();
            _subselectedRungs = new ObservableCollection<RungController>();

            // Top-level nodes take null as their parent, and every node in this constructor passes
            // false as the last argument. The application tree's order is CPU behaviour, MAST,
            // FAST, event, free, which is the order of the Add calls.
            _cpuBehavior = new ProgramTreeItemViewModel(null, LocalizationResources.cpuBehaviorHeader, ProgramTreeItemType.CpuBehavior, false);
            _applicationItemsList.Add(_cpuBehavior);
            _taskMast = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeTaskMastHeader, ProgramTreeItemType.Mast, false);
            _applicationItemsList.Add(_taskMast);

            // MAST's children follow the order of MastPous. Each POU is tested against both
            // IlLadderPou and GrafcetPou in turn, and a POU that is neither adds no node. An empty
            // MastPous leaves MAST with no children but still expanded.
            foreach (ProgramOrganizationUnits mastPou in CurrentProject.SoftwareConfiguration.MastPous)
            {
                var ilLadderPou = mastPou as IlLadderPou;
                if (ilLadderPou != null)
                {
                    // Ladder POUs are added with true as the third argument, while Grafcet POUs go
                    // through AddGrafcetNode, which takes only the controller and the parent.
                    AddIlLadderPouNode(_programController.GetPouController(ilLadderPou), _taskMast, true);
                }
                    

                var grafcetPou = mastPou as GrafcetPou;
                if (grafcetPou != null)
                {
                    AddGrafcetNode(_programController.GetPouController(grafcetPou), _taskMast);
                }
            }

            // The four task nodes are expanded when built. The toolbox categories that set
            // IsExpanded below are set collapsed, except watch lists.
            _taskMast.IsExpanded = true;

            // FAST, event and free are added with no children in this constructor. Any content
            // under them has to come from the refresh calls or the handlers.
            _taskFast = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeTaskFastHeader, ProgramTreeItemType.Fast, false);
            _applicationItemsList.Add(_taskFast);
            _taskFast.IsExpanded = true;

            _taskEvent = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeTaskEventHeader, ProgramTreeItemType.Event, false);
            _applicationItemsList.Add(_taskEvent);
            _taskEvent.IsExpanded = true;
            
            _taskFree = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeTaskFreeHeader, ProgramTreeItemType.Free, false);
            _applicationItemsList.Add(_taskFree);
            _taskFree.IsExpanded = true;

            ((DeviceObject)CurrentProject.HardwareConfiguration.Plc.Cpu).DigitalInputs.CollectionChanged += OnDigitalInputsCollectionChanged;
            // The digital-input handler is attached just before this. That direct cast requires
            // the project's CPU to be a DeviceObject and throws InvalidCastException otherwise.
            // Both hardware subscriptions are in place before the refreshes run.
            SubribeToHscsChanged();

            // The subroutine and event trees are refreshed only after all five task nodes exist in
            // _applicationItemsList.
            RefreshSubroutineTree();
            RefreshEventTree();
            
            // The toolbox tree's twelve top-level nodes appear in Add order: debug, watch lists,
            // simple objects, system objects, I/O, network, function blocks, PTO objects,
            // communication objects, cross references, symbols, memory consumption.
            _toolboxItemsList = new ObservableCollection<ITreeNodeViewModel>();
            // The debug node lives only in the list, with no field and no icon set here. The local
            // variable node is then reused as scratch for each child created below.
            var node = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeDebugHeader, ProgramTreeItemType.Debug, false);
            _toolboxItemsList.Add(node);
            // _watchListsNode gets no children in this constructor and is the one toolbox category
            // set expanded.
            _watchListsNode = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeWatchListsHeader, ProgramTreeItemType.WatchLists, false)
                              {
                                  Icon = HardwareIcons.GlobalResources.SoMa_watchlist
                              };
            _toolboxItemsList.Add(_watchListsNode);
            _watchListsNode.IsExpanded = true;

            _simpleObjects = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeSimpleObjectsHeader,
                                                          ProgramTreeItemType.None, false)
                                 {
                                     Icon = HardwareIcons.GlobalResources.SoMa_cube
                                 };
            _toolboxItemsList.Add(_simpleObjects);
            // A child passes its category as the parent argument and is also appended to that
            // category's Children. Both are needed, because the constructor argument alone does
            // not add it to the collection in this code.
            node = new ProgramTreeItemViewModel(_simpleObjects, LocalizationResources.lblMemorybits, ProgramTreeItemType.Memorybit, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_bit
                   };
            _simpleObjects.Children.Add(node);
            node = new ProgramTreeItemViewModel(_simpleObjects, LocalizationResources.lblMemoryWords, ProgramTreeItemType.MemoryWord, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_word
                   };
            _simpleObjects.Children.Add(node);
            node = new ProgramTreeItemViewModel(_simpleObjects, LocalizationResources.lblConstantwords, ProgramTreeItemType.ConstantWords, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_word
                   };
            _simpleObjects.Children.Add(node);
            _simpleObjects.IsExpanded = false;

            // System objects is added to the toolbox only after its four children. It still lands
            // second among the categories, because the I/O category is added after it.
            _systemObjects = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeSystemHeader,
                                                          ProgramTreeItemType.None, false)
                                 {
                                     Icon = HardwareIcons.GlobalResources.SoMa_system
                                 };
            node = new ProgramTreeItemViewModel(_systemObjects, LocalizationResources.lblSystemBits, ProgramTreeItemType.SystemBit, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_bit
                   };
            _systemObjects.Children.Add(node);
            node = new ProgramTreeItemViewModel(_systemObjects, LocalizationResources.lblSystemWords, ProgramTreeItemType.SystemWord, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_word
                   };
            _systemObjects.Children.Add(node);
            node = new ProgramTreeItemViewModel(_systemObjects, LocalizationResources.lblInputStatus, ProgramTreeItemType.InputStatus, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_word
                   };
            _systemObjects.Children.Add(node);
            node = new ProgramTreeItemViewModel(_systemObjects, LocalizationResources.lblOutputStatus, ProgramTreeItemType.OutputStatus, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_word
                   };
            _systemObjects.Children.Add(node);
            _systemObjects.IsExpanded = false;
            _toolboxItemsList.Add(_systemObjects);

            // The I/O category has seven leaves: digital in and out, analog in and out, fast
            // counters, high-speed counters and pulse generators. The two counter leaves share one
            // icon.
            _inputOutputObjects = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeIOHeader, ProgramTreeItemType.None, false)
                                      {
                                          Icon = HardwareIcons.GlobalResources.SoMa_io
                                      };
            _toolboxItemsList.Add(_inputOutputObjects);
            node = new ProgramTreeItemViewModel(_inputOutputObjects, LocalizationResources.lblDigitalInputs, ProgramTreeItemType.Input, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_digital_in
                   };
            _inputOutputObjects.Children.Add(node);
            node = new ProgramTreeItemViewModel(_inputOutputObjects, LocalizationResources.lblDigitalOutputs, ProgramTreeItemType.Output, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_digital_out
                   };
            _inputOutputObjects.Children.Add(node);
            node = new ProgramTreeItemViewModel(_inputOutputObjects, LocalizationResources.lblAnalogInputs, ProgramTreeItemType.AnalogInput, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_analog_in
                   };
            _inputOutputObjects.Children.Add(node);
            node = new ProgramTreeItemViewModel(_inputOutputObjects, LocalizationResources.lblAnalogOutputs, ProgramTreeItemType.AnalogOutput, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_analog_out
                   };
            _inputOutputObjects.Children.Add(node);
            node = new ProgramTreeItemViewModel(_inputOutputObjects, LocalizationResources.lblFastCounters, ProgramTreeItemType.FastCounter, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_fast_counter
                   };
            _inputOutputObjects.Children.Add(node);
            node = new ProgramTreeItemViewModel(_inputOutputObjects, LocalizationResources.lblHighSpeedCounters, ProgramTreeItemType.HighSpeedCounter, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_fast_counter
                   };
            _inputOutputObjects.Children.Add(node);
            node = new ProgramTreeItemViewModel(_inputOutputObjects, LocalizationResources.lblPulseGenerators, ProgramTreeItemType.PulseGenerators, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_pulse_gen
                   };
            _inputOutputObjects.Children.Add(node);
            _inputOutputObjects.IsExpanded = false;

            // The network category holds four leaves for output and input assemblies and input and
            // holding registers. Its own icon is the same one the message function blocks use.
            _networkObjects = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeNetworkHeader,
                                                           ProgramTreeItemType.None, false)
                                  {
                                      Icon = HardwareIcons.GlobalResources.TransparentMessage
                                  };
            _toolboxItemsList.Add(_networkObjects);
            node = new ProgramTreeItemViewModel(_networkObjects, LocalizationResources.lblOutputAssemblyTree, ProgramTreeItemType.OutputAssembly, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_assembly_in
                   };
            _networkObjects.Children.Add(node);
            node = new ProgramTreeItemViewModel(_networkObjects, LocalizationResources.lblInputAssemblyTree, ProgramTreeItemType.InputAssembly, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_assembly_out
                   };
            _networkObjects.Children.Add(node);
            node = new ProgramTreeItemViewModel(_networkObjects, LocalizationResources.lblInputRegisterTree, ProgramTreeItemType.InputRegister, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_input_register
                   };
            _networkObjects.Children.Add(node);
            node = new ProgramTreeItemViewModel(_networkObjects, LocalizationResources.lblHoldingRegisterTree, ProgramTreeItemType.HoldingRegister, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_holding_register
                   };
            _networkObjects.Children.Add(node);
            _networkObjects.IsExpanded = false;

            // The function-block category gets ten leaves. Its IsExpanded is not set here, unlike
            // simple, system, I/O and network.
            _functionBlocks = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeFunctionBlocksHeader,
                                                           ProgramTreeItemType.None, false)
                                  {
                                      Icon = HardwareIcons.GlobalResources.SoMa_function
                                  };
            _toolboxItemsList.Add(_functionBlocks);

            // Icons here are set by assignment after construction rather than in an initializer.
            // The result is the same, because the node is added to Children only afterwards.
            node = new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblTimers, ProgramTreeItemType.TimerFB, false);
            node.Icon = HardwareIcons.GlobalResources.TransparentTimer;
            _functionBlocks.Children.Add(node);
            node = new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblCounters, ProgramTreeItemType.CounterFB, false);
            node.Icon = HardwareIcons.GlobalResources.TransparentCounter;
            _functionBlocks.Children.Add(node);
            node = new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblMsgs, ProgramTreeItemType.MessageFB, false);
            node.Icon = HardwareIcons.GlobalResources.TransparentMessage;
            _functionBlocks.Children.Add(node);
            node = new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblRegisters, ProgramTreeItemType.RegisterFB, false);
            node.Icon = HardwareIcons.GlobalResources.TransparentRegister;
            _functionBlocks.Children.Add(node);
            node = new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblDrumRegisters, ProgramTreeItemType.DrumRegisterFB, false);
            node.Icon = HardwareIcons.GlobalResources.TransparentDrum;
            _functionBlocks.Children.Add(node);
            node = new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblShiftBitRegisters, ProgramTreeItemType.ShiftBitRegisterFB, false);
            node.Icon = HardwareIcons.GlobalResources.TransparentShiftBitRegister;
            _functionBlocks.Children.Add(node);
            node = new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblStepCounters, ProgramTreeItemType.StepCounterFB, false);
            node.Icon = HardwareIcons.GlobalResources.TransparentStepCounter;
            _functionBlocks.Children.Add(node);
            node = new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblScheduleBlocks, ProgramTreeItemType.ScheduleBlockFB, false);
            node.Icon = HardwareIcons.GlobalResources.TransparentScheduleBlock;
            _functionBlocks.Children.Add(node);
            node = new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblPID, ProgramTreeItemType.PIDFB, false);
            node.Icon = HardwareIcons.GlobalResources.TransparentPID;
            _functionBlocks.Children.Add(node);
            node = new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblGrafcetSteps, ProgramTreeItemType.GrafcetSteps, false)
                   {
                       Icon = HardwareIcons.GlobalResources.SoMa_grafcet
                   };
            _functionBlocks.Children.Add(node);

            // The PTO category holds three children in this order: the motion task tables leaf,
            // the motion group with nine leaves, and the administrative group with ten leaves.
            _ptoObjects = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreePtoObjectsHeader, ProgramTreeItemType.None, false) 
            {
                Icon = HardwareIcons.GlobalResources.SoMa_Pto
            };
            _toolboxItemsList.Add(_ptoObjects);
            
            // The motion task tables leaf gets no icon assignment.
            node = new ProgramTreeItemViewModel(_ptoObjects, LocalizationResources.lblMotionTaskTables, ProgramTreeItemType.MotionTaskTableFB, false);
            _ptoObjects.Children.Add(node);

            // Grouping nodes use ProgramTreeItemType.None, as do the top-level categories. Debug,
            // watch lists, cross references, symbols and memory consumption each have their own
            // type.
            var ptoMotionNode = new ProgramTreeItemViewModel(_ptoObjects, LocalizationResources.dataTreePtoMotionObjectsHeader, ProgramTreeItemType.None, false) 
            {
                Icon = HardwareIcons.GlobalResources.TransparentPtoMotion
            };
            _ptoObjects.Children.Add(ptoMotionNode);

            // Leaves under the PTO groups and the communication category set Icon to null
            // explicitly.
            ptoMotionNode.Children.Add(new ProgramTreeItemViewModel(ptoMotionNode, LocalizationResources.lblMotionTaskPto, ProgramTreeItemType.MotionTaskPto, false) { Icon = null });
            ptoMotionNode.Children.Add(new ProgramTreeItemViewModel(ptoMotionNode, LocalizationResources.lblPowerPto, ProgramTreeItemType.PowerPto, false) { Icon = null });
            ptoMotionNode.Children.Add(new ProgramTreeItemViewModel(ptoMotionNode, LocalizationResources.lblMoveVelocityPto, ProgramTreeItemType.MoveVelocityPto, false) { Icon = null });
            ptoMotionNode.Children.Add(new ProgramTreeItemViewModel(ptoMotionNode, LocalizationResources.lblMoveRelativePto, ProgramTreeItemType.MoveRelativePto, false) { Icon = null });
            ptoMotionNode.Children.Add(new ProgramTreeItemViewModel(ptoMotionNode, LocalizationResources.lblMoveAbsolutePto, ProgramTreeItemType.MoveAbsolutePto, false) { Icon = null });
            ptoMotionNode.Children.Add(new ProgramTreeItemViewModel(ptoMotionNode, LocalizationResources.lblHomePto, ProgramTreeItemType.HomePto, false) { Icon = null });
            ptoMotionNode.Children.Add(new ProgramTreeItemViewModel(ptoMotionNode, LocalizationResources.lblSetPositionPto, ProgramTreeItemType.SetPositionPto, false) { Icon = null });
            ptoMotionNode.Children.Add(new ProgramTreeItemViewModel(ptoMotionNode, LocalizationResources.lblStopPto, ProgramTreeItemType.StopPto, false) { Icon = null });
            ptoMotionNode.Children.Add(new ProgramTreeItemViewModel(ptoMotionNode, LocalizationResources.lblHaltPto, ProgramTreeItemType.HaltPto, false) { Icon = null });

            var ptoAdminNode = new ProgramTreeItemViewModel(_ptoObjects, LocalizationResources.dataTreePtoAdministrativeObjectsHeader, ProgramTreeItemType.None, false) 
            {
                Icon = HardwareIcons.GlobalResources.TransparentPtoAdministrative
            };
            _ptoObjects.Children.Add(ptoAdminNode);

            ptoAdminNode.Children.Add(new ProgramTreeItemViewModel(ptoAdminNode, LocalizationResources.lblReadActualVelocityPto, ProgramTreeItemType.ReadActualVelocityPto, false) { Icon = null });
            ptoAdminNode.Children.Add(new ProgramTreeItemViewModel(ptoAdminNode, LocalizationResources.lblReadActualPositionPto, ProgramTreeItemType.ReadActualPositionPto, false) { Icon = null });
            ptoAdminNode.Children.Add(new ProgramTreeItemViewModel(ptoAdminNode, LocalizationResources.lblReadStsPto, ProgramTreeItemType.ReadStsPto, false) { Icon = null });
            ptoAdminNode.Children.Add(new ProgramTreeItemViewModel(ptoAdminNode, LocalizationResources.lblReadMotionStatePto, ProgramTreeItemType.ReadMotionStatePto, false) { Icon = null });
            ptoAdminNode.Children.Add(new ProgramTreeItemViewModel(ptoAdminNode, LocalizationResources.lblReadAxisErrorPto, ProgramTreeItemType.ReadAxisErrorPto, false) { Icon = null });
            ptoAdminNode.Children.Add(new ProgramTreeItemViewModel(ptoAdminNode, LocalizationResources.lblResetPto, ProgramTreeItemType.ResetPto, false) { Icon = null });
            ptoAdminNode.Children.Add(new ProgramTreeItemViewModel(ptoAdminNode, LocalizationResources.lblTouchProbePto, ProgramTreeItemType.TouchProbePto, false) { Icon = null });
            ptoAdminNode.Children.Add(new ProgramTreeItemViewModel(ptoAdminNode, LocalizationResources.lblAbortTriggerPto, ProgramTreeItemType.AbortTriggerPto, false) { Icon = null });
            ptoAdminNode.Children.Add(new ProgramTreeItemViewModel(ptoAdminNode, LocalizationResources.lblReadParameterPto, ProgramTreeItemType.ReadParameterPto, false) { Icon = null });
            ptoAdminNode.Children.Add(new ProgramTreeItemViewModel(ptoAdminNode, LocalizationResources.lblWriteParameterPto, ProgramTreeItemType.WriteParameterPto, false) { Icon = null });
            
            // The communication category holds five leaves: variable read, write and write-read,
            // message send/receive, and SMS send/receive.
            _comObjects = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeComObjectsHeader, ProgramTreeItemType.None, false)
                              {
                                  Icon = HardwareIcons.GlobalResources.TransparentCom
                              };
            _toolboxItemsList.Add(_comObjects);
            
            _comObjects.Children.Add(new ProgramTreeItemViewModel(_comObjects, LocalizationResources.lblReadVarBasic, ProgramTreeItemType.ReadVarBasic, false) { Icon = null });
            _comObjects.Children.Add(new ProgramTreeItemViewModel(_comObjects, LocalizationResources.lblWriteVarBasic, ProgramTreeItemType.WriteVarBasic, false) { Icon = null });
            _comObjects.Children.Add(new ProgramTreeItemViewModel(_comObjects, LocalizationResources.lblWriteReadVarBasic, ProgramTreeItemType.WriteReadVarBasic, false) { Icon = null });
            _comObjects.Children.Add(new ProgramTreeItemViewModel(_comObjects, LocalizationResources.lblSendRecvMsgBasic, ProgramTreeItemType.SendRecvMsgBasic, false) { Icon = null });
            _comObjects.Children.Add(new ProgramTreeItemViewModel(_comObjects, LocalizationResources.lblSendRecvMsgSMS, ProgramTreeItemType.SendRecvSMS, false) { Icon = null });

            // Cross references, symbols and memory consumption are top-level nodes with their own
            // item types and no children added here.
            _crossReferences = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeCrossReferencesHeader,
                                                            ProgramTreeItemType.CrossReference, false)
                                   {
                                       Icon = HardwareIcons.GlobalResources.SoMa_crossreference
                                   };
            _toolboxItemsList.Add(_crossReferences);

            _symbols = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeSymbolListHeader, ProgramTreeItemType.SymbolList, false)
                           {
                               Icon = HardwareIcons.GlobalResources.SoMa_symbollist
                           };
            _toolboxItemsList.Add(_symbols);
            // Symbols is set collapsed even though it has no children in this constructor.
            _symbols.IsExpanded = false;

            _memoryConsumption = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeMemoryConsumptionHeader,
                                                              ProgramTreeItemType.MemoryConsumption, false)
                                     {
                                         Icon = HardwareIcons.GlobalResources.SoMa_memory_consumption
                                     };
            _toolboxItemsList.Add(_memoryConsumption);

            ((INotifyCollectionChanged)_programController.PouControllers).CollectionChanged += OnProgramTreePresenterCollectionChanged;
            // After both trees are complete, handlers are attached for POU collection changes,
            // watch lists, application-context and workspace property changes, and selected-POU
            // changes. Each handler that is attached runs on changes made after this point.
            SubscribeToWatchLists();
            ((INotifyPropertyChanged)ApplicationContext).PropertyChanged += ApplicationContextOnPropertyChanged;
            ((INotifyPropertyChanged)_programController).PropertyChanged += ProgramControllerPropertyChanged;
            // The selected-POU handler is attached before InitSelectedPouHandler runs. Likewise,
            // the watch-list property handler is attached before InitSelectedWatchlistHandler.
            _programController.SelectedPouControllers.CollectionChanged += OnProgramControllerSelectedPousCollectionChanged;
            InitSelectedPouHandler();

            ((BaseController<ICommonView>)_programController.WatchListController).PropertyChanged += WatchListControllerPropertyChanged;
			// The direct cast on the previous statement requires the watch-list controller to be a
			// BaseController<ICommonView>. Otherwise construction stops here with
			// InvalidCastException, after the earlier subscriptions are already attached.
			InitSelectedWatchlistHandler();

            // With Prism's ThreadOption, view-change events reach OnViewChanged on the UI thread.
            // Shift-selection events run OnShiftSelectionEventTriggered on whichever thread
            // publishes them, so that handler is on the UI thread only when the publisher is.
            PresenterHelper.Suscribe<ProgramWorkspaceViewChangedEvent, ProgramTreeSelectionChangeEventArgs>(OnViewChanged, Microsoft.Practices.Prism.Events.ThreadOption.UIThread);
            PresenterHelper.Suscribe<ProgramTreeShiftSelectionEvent, ProgramTreeShiftSelectionEventArgs>(OnShiftSelectionEventTriggered, Microsoft.Practices.Prism.Events.ThreadOption.PublisherThread);
        }
        #endregion
    }

}
