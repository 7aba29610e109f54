/*
 * Drives the debug message list by wrapping the inherited Messages collection in its default
 * collection view, grouping it by two group names and sorting it with DebugMessageSorter. Events
 * from DebugMessageService switch the filter by message level, trigger refreshes, or suspend and
 * restore ordering. Each suspension is tracked by a locker object, and ordering only comes back
 * once every locker has been released. Refreshes are skipped while any locker is held or a new
 * project is loading, and the loaded event triggers one catch-up refresh.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Debug
{
    public class ProgramDebugPresenter : ProgramDebugController
    {
        #region Fields

        private const string FirstGroupName = "FirstGroupName";
        private const string SecondGroupName = "SecondGroupName";

        private readonly ICollectionView _messagesView;
        /// <summary>
        /// Lockers currently suspending ordering; while the list is non-empty, view refreshes are
        /// also blocked.
        /// </summary>
        private readonly List<object> _lockers;
        /// <summary>
        /// True between the NewProjectLoading and NewProjectLoaded events, so collection changes
        /// during a load do not touch the view.
        /// </summary>
        private bool _projectLoading;

        #endregion

        #region Constructors

        public ProgramDebugPresenter()
        {
            DebugMessageService.OnDebugMessageActivated += OnOnDebugMessageActivated;
            DebugMessageService.OnDebugMessageActivationOrdered += OnDebugMessageActivationOrdered;
            DebugMessageService.OnDebugMessageReordered += OnDebugMessageReordered;
            CurrentProject.NewProjectLoading += (sender, args) => _projectLoading = true;
            CurrentProject.NewProjectLoaded += (sender, args) =>
                                                    {
                                                        _projectLoading = false;
                                                        // Runs once after loading ends, so the view reflects
                                                        // every change that was skipped during the load.
                                                        OnMessagesCollectionChanged();
                                                    };

            // The default view is the one that bindings to Messages use when no other view is
            // given, so the filter and sorting set here affect those bindings.
            _messagesView = CollectionViewSource.GetDefaultView(Messages);
            _lockers = new List<object>();

            BuildGroupAndSortDescriptions();
        }

        #endregion

        public ICollectionView MessagesView
        {
            get { return _messagesView; }
        }

        public bool IsRefreshLocked
        {
            get { return _lockers.Any(); }
        }

        #region Methods

        private void OnDebugMessageReordered(object sender, DebugMessageReorderingEventArgs e)
        {
            ReorderedMessages();
        }

        /// <summary>
        /// An activated ordering releases the event's locker and a deactivated one takes it, so
        /// each deactivation must be paired with a later activation that uses the same locker
        /// object.
        /// </summary>
        private void OnDebugMessageActivationOrdered(object sender, DebugMessageOrderingEventArgs e)
        {
            if (e.IsActivated)
            {
                ActivateDebugMessageOrdering(e.Locker);
            }
            else
            {
                DeactivateDebugMessagesOrdering(e.Locker);
            }
        }

        private void OnOnDebugMessageActivated(object sender, DebugMessageActivationEventArgs e)
        {
            // None shows only plain Message-level entries rather than nothing; enum values not
            // listed here leave the filter unchanged.
            switch (e.DebugMessageType)
            {
                case DebugMessageType.None:
                    DesactivateEverything();
                    break;
                case DebugMessageType.Warning:
                    ActivateWarningMessage();
                    break;
                case DebugMessageType.Error:
                    ActivateErrorMessage();
                    break;
                case DebugMessageType.All:
                    ActivateEverything();
                    break;
            }
        }

        /// <summary>
        /// Both the base handling and the refresh are skipped while a project is loading.
        /// </summary>
        protected override void OnMessagesCollectionChanged()
        {
            if (_projectLoading)
            {
                return;
            }

            base.OnMessagesCollectionChanged();

            ReorderedMessages();
        }

        private void DeactivateDebugMessagesOrdering(object locker)
        {
            StackLocker(locker);
            // Only the first locker clears grouping and sorting; further lockers just deepen the
            // stack.
            if (_lockers.Count == 1)
            {
                ClearGroupAndSortDescriptions();
            }
        }

        private void ActivateDebugMessageOrdering(object locker)
        {
            UnStackLocker(locker);
            // Descriptions are rebuilt only after the last locker is removed; with two lockers
            // taken and one released, ordering stays off.
            if (_lockers.Count == 0)
            {
                BuildGroupAndSortDescriptions();
            }
        }

        private void ActivateErrorMessage()
        {
            _messagesView.Filter = IsAnError;

            ReorderedMessages();
        }

        private void ActivateWarningMessage()
        {
            _messagesView.Filter = IsAWarning;

            ReorderedMessages();
        }

        private void ActivateEverything()
        {
            _messagesView.Filter = null;

            ReorderedMessages();
        }

        private void DesactivateEverything()
        {
            _messagesView.Filter = IsNotAnErrorNorAWarning;

            ReorderedMessages();
        }

        /// <summary>
        /// Refresh re-applies the filter, grouping and custom sort, and it is skipped while any
        /// locker is held.
        /// </summary>
        private void ReorderedMessages()
        {
            if (IsRefreshLocked)
            {
                return;
            }

            _messagesView.Refresh();
        }

        private void ClearGroupAndSortDescriptions()
        {
            _messagesView.GroupDescriptions.Clear();
            _messagesView.SortDescriptions.Clear();
        }

        private void BuildGroupAndSortDescriptions()
        {
            // DeferRefresh holds back the view update until both group descriptions and the custom
            // sort are in place, so the view is rebuilt once. The CustomSort cast requires the
            // default view to be a ListCollectionView.
            using (_messagesView.DeferRefresh())
            {
                _messagesView.GroupDescriptions.Add(new PropertyGroupDescription(FirstGroupName));
                _messagesView.GroupDescriptions.Add(new PropertyGroupDescription(SecondGroupName));

                ((ListCollectionView)_messagesView).CustomSort = new DebugMessageSorter();
            }
        }

        /// <summary>
        /// Taking the same locker twice throws InvalidOperationException, as does releasing a
        /// locker that is not held.
        /// </summary>
        private void StackLocker(object locker)
        {
            if (_lockers.Contains(locker))
            {
                throw new System.InvalidOperationException();
            }

            _lockers.Add(locker);
        }

        private void UnStackLocker(object locker)
        {
            if (!_lockers.Contains(locker))
            {
                throw new System.InvalidOperationException();
            }

            _lockers.Remove(locker);
        }

        private static bool IsNotAnErrorNorAWarning(object o)
        {
            var messageViewModel = o as DebugMessageViewModel;
            return messageViewModel != null && messageViewModel.MessageBase.Level == MessageLevel.Message;
        }

        private static bool IsAnError(object o)
        {
            var messageViewModel = o as DebugMessageViewModel;
            return messageViewModel != null && (messageViewModel.MessageBase.Level == MessageLevel.Error || messageViewModel.MessageBase.Level == MessageLevel.SimulationError);
        }

        /// <summary>
        /// Any level other than Error, SimulationError and Message counts as a warning.
        /// </summary>
        private static bool IsAWarning(object o)
        {
            var messageViewModel = o as DebugMessageViewModel;
            return messageViewModel != null && (messageViewModel.MessageBase.Level != MessageLevel.Error && messageViewModel.MessageBase.Level != MessageLevel.SimulationError && messageViewModel.MessageBase.Level != MessageLevel.Message);
        }

        #endregion
    }
}
