using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Com;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Pto;
using JaldeMex.Automation.SoMachineBasic.Business.Services.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping
{
    /// <summary>
    /// The object configuration of the program workspace: the grid of the objects of the kind chosen
    /// in the toolbox (the hardware's own for the I/O objects). The application holds the objects 0 up
    /// to the greatest one its rungs use; each
    /// row tells whether the rungs use its object, and edits apply to the project only when valid.
    /// </summary>
    public class MappingController : BaseController<ICommonView>
    {
        private readonly MappingService _mappingService = new MappingService();
        private ProgramTreeItemType _selectedMappingType;
        private DataConfigurationViewModelBase _selectedDataObjectVm;

        /// <summary>
        /// Initializes a new instance of the <see cref="MappingController"/> class.
        /// </summary>
        public MappingController()
        {
            this.AllDataObjectsVm = new ObservableCollection<DataConfigurationViewModelBase>();
            this.MemoryObjectRepresentation = new MemoryObjectRepresentation();
            this.MemoryObjectRepresentation.PropertyChanged += (s, e) =>
            {
                foreach (var row in this.AllDataObjectsVm.OfType<WordObjectViewModel>())
                {
                    row.MemoryType = this.MemoryObjectRepresentation.MemoryType;
                }
            };
        }

        /// <summary>
        /// Gets how the constant words grid shows its rows: as words, double words or floats.
        /// </summary>
        public MemoryObjectRepresentation MemoryObjectRepresentation { get; private set; }

        /// <summary>
        /// Gets the rows of the grid.
        /// </summary>
        public ObservableCollection<DataConfigurationViewModelBase> AllDataObjectsVm { get; private set; }

        /// <summary>
        /// Gets or sets the selected row.
        /// </summary>
        public DataConfigurationViewModelBase SelectedDataObjectVm
        {
            get { return this._selectedDataObjectVm; }
            set
            {
                this._selectedDataObjectVm = value;
                this.RaisePropertyChanged("SelectedDataObjectVm");
            }
        }

        /// <summary>
        /// Gets or sets the kind of object shown; the grid is filled again.
        /// </summary>
        public ProgramTreeItemType SelectedMappingType
        {
            get { return this._selectedMappingType; }
            set
            {
                this._selectedMappingType = value;
                this.RaisePropertyChanged("SelectedMappingType");
                this.UpdateDataObjectsViewModel();
            }
        }

        /// <summary>
        /// Gets a value indicating whether the kind shown has a preset (timers, counters and fast counters).
        /// </summary>
        public bool HasPreset
        {
            get { return this.GetObjects() is ObservableCollection<PresetFunctionBlock>; }
        }

        /// <summary>
        /// Gets a value indicating whether the kind shown has a value of its own (constant words).
        /// </summary>
        public bool HasValue
        {
            get { return this.GetObjects() is ObservableCollection<WordObject>; }
        }

        /// <summary>
        /// Fills the grid with the objects of the kind shown, allocating those that the rungs use.
        /// </summary>
        public void UpdateDataObjectsViewModel()
        {
            this.AllDataObjectsVm.Clear();
            var objects = this.GetObjects();
            if (objects is ObservableCollection<PresetFunctionBlock>)
            {
                this.Fill((ObservableCollection<PresetFunctionBlock>)objects, o => new PresetFunctionBlockViewModel(o));
            }
            else if (objects is ObservableCollection<WordObject>)
            {
                this.Fill((ObservableCollection<WordObject>)objects, o => new WordObjectViewModel(o) { MemoryType = this.MemoryObjectRepresentation.MemoryType });
                var words = this.AllDataObjectsVm.Cast<WordObjectViewModel>().ToList();
                for (var index = 0; index + 1 < words.Count; index++)
                {
                    words[index].Next = words[index + 1];
                }
            }
            else if (objects is ObservableCollection<MessageBlock>)
            {
                this.Fill((ObservableCollection<MessageBlock>)objects, o => new DataConfigurationViewModelBase(o));
            }
            else if (objects is ObservableCollection<MotionTaskTable>)
            {
                this.Fill((ObservableCollection<MotionTaskTable>)objects, o => new MotionTaskTablesViewModel(o));
            }
            else if (objects is ObservableCollection<FunctionBlock>)
            {
                this.Fill((ObservableCollection<FunctionBlock>)objects, o => o is SendRecvSmsBlock ? new SendRecvSmsViewModel((SendRecvSmsBlock)o)
                    : o is ComFunctionBlock ? new ComFunctionBlockViewModel((ComFunctionBlock)o) : o is PtoFunctionBlock ? new PtoFunctionBlockViewModel((PtoFunctionBlock)o)
                    : o is Drum ? new DrumViewModel((Drum)o) : o.ProgramElementType == ProgramElementTypes.Pid ? new PidViewModel(o) : new DataConfigurationViewModelBase(o));
            }
            else if (objects != null)
            {
                this.Fill((ObservableCollection<BaseObject>)objects, o => new DataConfigurationViewModelBase(o));
            }
            else
            {
                // The I/O and network objects of the hardware configuration, the Grafcet steps: a row each, used when the rungs name it.
                var registry = SoMachineBasicContext.Instance.PlcObjects;
                foreach (var item in registry.GetDerivedObjects(this.SelectedMappingType).ToList())
                {
                    registry.UpdateUsages(item);
                    var row = item is NetworkObject ? new NetworkObjectViewModel((NetworkObject)item) : new DataConfigurationViewModelBase(item);
                    row.Used = item.Usages.Count > 0;
                    this.AllDataObjectsVm.Add(row);
                }
            }

            this.SelectedDataObjectVm = this.AllDataObjectsVm.FirstOrDefault();
            this.RaisePropertyChanged("HasPreset");
            this.RaisePropertyChanged("HasValue");
        }

        /// <summary>
        /// Applies the edits of every row; the rows whose values are not valid keep their edits and
        /// are reported.
        /// </summary>
        /// <returns>true when every edit was applied</returns>
        public bool ApplyAll()
        {
            var faults = new List<ReportMessage>();
            foreach (var row in this.AllDataObjectsVm.Where(r => r.Dirty))
            {
                if (!row.SetClean())
                {
                    faults.Add(new ReportMessage { Level = DeviceMessageLevel.Error, Message = row.BaseObject.Address + ": " + row.Error });
                }
            }

            if (faults.Count > 0 && this.AttachedView != null)
            {
                this.AttachedView.ShowReportMessages(faults, "Mapping");
            }

            return faults.Count == 0;
        }

        /// <summary>
        /// Brings every row back to the project's values.
        /// </summary>
        public void CancelAll()
        {
            foreach (var row in this.AllDataObjectsVm)
            {
                row.Cancel();
            }
        }

        private void Fill<T>(ObservableCollection<T> objects, System.Func<T, DataConfigurationViewModelBase> createRow) where T : BaseObject, new()
        {
            var used = this._mappingService.GetUsedIndexes(this.Application, MappingService.GetAddressPrefix(this.SelectedMappingType));
            if (this.SelectedMappingType == ProgramTreeItemType.ConstantBitByte)
            {
                // %KDi and %KFi take the constant words %KWi and %KWi+1.
                foreach (var index in this._mappingService.GetUsedIndexes(this.Application, "KD").Concat(this._mappingService.GetUsedIndexes(this.Application, "KF")))
                {
                    used.Add(index);
                    used.Add(index + 1);
                }
            }

            this._mappingService.Allocate(objects, this.SelectedMappingType, System.Math.Max(used.Count == 0 ? 0 : used.Max() + 1, objects.Count));
            foreach (var item in objects)
            {
                var row = createRow(item);
                row.Used = used.Contains(item.Index);
                this.AllDataObjectsVm.Add(row);
            }
        }

        private SoftwareConfiguration Application
        {
            get { return SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration; }
        }

        private object GetObjects()
        {
            return MappingService.GetObjects(this.Application, this.SelectedMappingType);
        }
    }
}
