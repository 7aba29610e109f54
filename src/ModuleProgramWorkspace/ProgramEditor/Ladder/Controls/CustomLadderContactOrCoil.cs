/*
 * Ladder contact or coil element that shows a hover adorner, but only while the currently selected
 * rung is synchronized. On Loaded it subscribes to the presenter, then through it to the selected
 * POU controller, then to that controller's selected rung. Each "...Changing" notification
 * unsubscribes the outgoing object, and the matching final notification subscribes the new one.
 * Every rung subscribe or unsubscribe calls ManageSynchronization, which hides the adorner and
 * detaches the mouse handlers; a subscribe reattaches them when the rung IsSynchronized. A
 * double-click asks the presenter to show the element's address.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using System.Timers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    public class CustomLadderContactOrCoil : DropableConfigurationFromWorkspaceView
    {
        #region Fields

        private LadderContactOrCoilViewModel _viewModel;
        private AdornerLayer _adornerLayer;
        private LadderContactOrCoilAdorner _adorner;
        /// <summary>
        /// Created on Loaded, then disposed and set to null on Unloaded; StartTimer and StopTimer
        /// skip a null timer. Its Elapsed event fires off the UI thread, so its handler hands work
        /// to the main thread.
        /// </summary>
        private Timer _timer;

        #endregion

        #region Constructors

        static CustomLadderContactOrCoil()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderContactOrCoil), new FrameworkPropertyMetadata(typeof(CustomLadderContactOrCoil)));
        }

        #endregion

        #region Overrides

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _adornerLayer = AdornerLayer.GetAdornerLayer(this);
            // The adorner is built once per template application and reused for every hover.
            // ManageSynchronization needs both it and the layer, so the template must be applied
            // before a rung gets subscribed.
            _adorner = new LadderContactOrCoilAdorner(this);
            // Read at template time. When DataContext is not a LadderContactOrCoilViewModel this
            // stays null, and the double-click does nothing.
            _viewModel = DataContext as LadderContactOrCoilViewModel;
        }

        /// <summary>
        /// Reverses every subscription made in OnLoaded and disposes the timer; a later Loaded
        /// creates a fresh timer.
        /// </summary>
        protected override void OnUnloaded(object sender, RoutedEventArgs e)
        {
            base.OnUnloaded(sender, e);
            if (_presenter != null)
            {
                _presenter.PropertyChanged -= OnPresenterPropertyChanged;
                UnsubscribeSelectedPouControllerHandlers(_presenter.SelectedPouController);
            }
            MouseDoubleClick -= OnDoubleClick;
            _timer.Elapsed -= TimerOnElapsed;
            _timer.Dispose();
            _timer = null;
        }

        #endregion

        #region Private

        #region Events management

        /// <summary>
        /// Two-phase notification: the Changing name arrives while the old controller is still
        /// selected, so its handlers can be removed before the new controller is subscribed.
        /// </summary>
        private void OnPresenterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var presenter = sender as ProgramWorkspacePresenter;
            if (presenter != null)
            {
                if (e.PropertyName.Equals("SelectedPouControllerChanging"))
                {
                    UnsubscribeSelectedPouControllerHandlers(presenter.SelectedPouController);
                }
                else if (e.PropertyName.Equals("SelectedPouController"))
                {
                    SubscribeSelectedPouControllerHandlers(presenter.SelectedPouController);
                }
            }
        }

        private void UnsubscribeSelectedPouControllerHandlers(PouController pouController)
        {
            if (pouController != null)
            {
                pouController.PropertyChanged -= OnSelectedPouControllerPropertyChanged;
                var ilLadderController = pouController as IlLadderController;
                if (ilLadderController != null)
                {
                    // Unsubscribing the rung also calls ManageSynchronization, which removes the
                    // adorner.
                    UnsubscribeRungControllerHandlers(ilLadderController.SelectedRung);
                }
            }
        }
        private void SubscribeSelectedPouControllerHandlers(PouController pouController)
        {
            if (pouController != null)
            {
                pouController.PropertyChanged += OnSelectedPouControllerPropertyChanged;
                var ilLadderController = pouController as IlLadderController;
                if (ilLadderController != null)
                {
                    SubscribeRungControllerHandlers(ilLadderController.SelectedRung);
                }
            }
        }

        private void OnSelectedPouControllerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var ilLadderController = sender as IlLadderController;

            if (ilLadderController != null)
            {
                if (e.PropertyName.Equals("SelectedRungChanging"))
                {
                    UnsubscribeRungControllerHandlers(ilLadderController.SelectedRung);
                }
                else if (e.PropertyName.Equals("SelectedRung"))
                {
                    SubscribeRungControllerHandlers(ilLadderController.SelectedRung);
                }
            }
        }

        /// <summary>
        /// ManageSynchronization runs without a rung, so hover handlers stay detached until the
        /// next rung is subscribed.
        /// </summary>
        private void UnsubscribeRungControllerHandlers(RungController rungController)
        {
            if (rungController != null)
            {
                rungController.PropertyChanged -= OnSelectedRungPropertyChanged;
                ManageSynchronization(null);
            }
        }
        private void SubscribeRungControllerHandlers(RungController rungController)
        {
            if (rungController != null)
            {
                rungController.PropertyChanged += OnSelectedRungPropertyChanged;
                ManageSynchronization(rungController);
            }
        }

        /// <summary>
        /// Only a change to IsSynchronized rewires hover behaviour; other rung property changes are
        /// ignored.
        /// </summary>
        private void OnSelectedRungPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var rungController = sender as RungController;
            if (rungController != null && e.PropertyName.Equals("IsSynchronized"))
            {
                ManageSynchronization(rungController);
            }
        }
        #endregion

        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);
            if (_presenter != null)
            {
                _presenter.PropertyChanged += OnPresenterPropertyChanged;
                SubscribeSelectedPouControllerHandlers(_presenter.SelectedPouController);
            }
            MouseDoubleClick += OnDoubleClick;
            // 50 ms grace period before the adorner is removed after the mouse leaves. The timer
            // repeats by default, but the handler stops it after the first tick.
            _timer = new Timer(50);
            _timer.Elapsed += TimerOnElapsed;
        }

        #region Private

        /// <summary>
        /// Removal is done through AsyncHelper.ExecuteActionInMainThread because the adorner layer
        /// belongs to the UI thread while the timer fires elsewhere.
        /// </summary>
        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            AsyncHelper.ExecuteActionInMainThread(() =>
            {
                _adornerLayer.Remove(_adorner);
                StopTimer();
            });
        }
        
        private void AdornerOnMouseLeave(object sender, MouseEventArgs mouseEventArgs)
        {
            StartTimer();
        }

        /// <summary>
        /// When the mouse moves from the control onto the adorner, the control's MouseLeave starts
        /// the timer and this handler stops it within the 50 ms, so the adorner stays visible.
        /// </summary>
        private void AdornerOnMouseEnter(object sender, MouseEventArgs mouseEventArgs)
        {
            StopTimer();
        }

        private void OnMouseLeave(object sender, MouseEventArgs mouseEventArgs)
        {
            StartTimer();
        }

        /// <summary>
        /// Removes every adorner on this element, not just _adorner, before adding _adorner. This
        /// keeps it from being added twice and drops any other adorners on the element.
        /// </summary>
        private void OnMouseEnter(object sender, MouseEventArgs mouseEventArgs)
        {
            AsyncHelper.ExecuteActionInMainThread(() =>
            {
                var adorners = _adornerLayer.GetAdorners(this);
                if (adorners != null)
                {
                    foreach (var adorner in adorners)
                    {
                        _adornerLayer.Remove(adorner);
                    }
                }
                _adornerLayer.Add(_adorner);
                StopTimer();
            });
        }

        private void StopTimer()
        {
            if (_timer != null)
            {
                _timer.Stop();
            }
        }
        private void StartTimer()
        {
            if (_timer != null)
            {
                _timer.Start();
            }
        }

        /// <summary>
        /// Every handler is detached first and then reattached only when the rung is synchronized.
        /// This lets the method run repeatedly without stacking duplicate subscriptions and always
        /// hides the adorner first.
        /// </summary>
        private void ManageSynchronization(RungController rungController)
        {
            _adornerLayer.Remove(_adorner);
            StopTimer();
            MouseEnter -= OnMouseEnter;
            MouseLeave -= OnMouseLeave;
            _adorner.MouseEnter -= AdornerOnMouseEnter;
            _adorner.MouseLeave -= AdornerOnMouseLeave;

            if (rungController != null && rungController.IsSynchronized)
            {
                MouseEnter += OnMouseEnter;
                MouseLeave += OnMouseLeave;
                _adorner.MouseEnter += AdornerOnMouseEnter;
                _adorner.MouseLeave += AdornerOnMouseLeave;
            }
        }

        /// <summary>
        /// Acts only when the view model and its BaseObject are set. The presenter is looked up
        /// from the visual tree again instead of reusing _presenter.
        /// </summary>
        private void OnDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_viewModel != null && _viewModel.BaseObject != null)
            {
                var workspaceView = TreeHelper.FindVisualAncestor<ModuleProgramWorkspaceView>(this);
                if (workspaceView != null && workspaceView.Presenter != null)
                {
                    workspaceView.Presenter.ShowAddress(_viewModel.Descriptor);
                }
            }
        }

        #endregion

        #endregion
    }
}
