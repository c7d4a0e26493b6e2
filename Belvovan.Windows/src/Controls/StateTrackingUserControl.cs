/*
 * Base WPF control for editing an Entity Framework EntityObject that notices user edits and asks
 * to save, discard or cancel before the data is left. On each DataContext change it drops its
 * change handlers and sets DataContextState from the entity. Later, at background priority, it
 * hooks value events on descendant input controls not marked IsUntrackable, and any such event
 * sets IsAnyValueChanged. Navigation requests, window closing and AskToSaveChanges share one
 * prompt routine that calls Save or Revert, which wrap the derived CommitToSource and
 * RevertFromSource with the Saving, Saved and Reverting events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belvovan.Utilities;
using Belvovan.Windows.Navigation;
using Belvovan.Windows.Validation;

namespace Belvovan.Windows.Controls
{
    public abstract class StateTrackingUserControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Signature shared by Saving, Saved and Reverting; the args carry whether the entity is
        /// new and whether the screen is closing.
        /// </summary>
        public delegate void StateTrackingHandler(object sender, StateTrackingEventArgs args);

        private StateTrackingHandler _saving;
        private StateTrackingHandler _saved;
        private StateTrackingHandler _reverting;
        private EventHandler<ItemEventArgs<object>> _dataContextChanging;
        private EventHandler<ItemEventArgs<object>> _dataContextChanged;

        /// <summary>
        /// Set only once the queued subscription in EnableInteractionTracking has run, and cleared
        /// by DisableInteractionTracking; Track and Untrack do nothing while it is false.
        /// </summary>
        private bool _isInteractionTrackingEnabled;
        /// <summary>
        /// Controls whose events feed Control_ValueChanged. These lists are replaced with empty
        /// ones on every non-null DataContext change.
        /// </summary>
        private List<CheckBox> _checkBoxes;
        private List<RadioButton> _radioButtons;
        private List<TextBox> _textBoxes;
        private List<DatePicker> _datePickers;
        private List<ComboBox> _comboBoxes;
        private List<Slider> _sliders;

        /// <summary>
        /// Set by Revert before it swaps DataContext out and back, so the next
        /// EnableInteractionTracking keeps the scroll position and selected tab.
        /// </summary>
        private bool _isDataContextChangeDueToReversion;

        private Navigator _navigator;

        #endregion

        #region Events

        public event StateTrackingHandler Saving { add { _saving += value; } remove { _saving -= value; } }
        public event StateTrackingHandler Saved { add { _saved += value; } remove { _saved -= value; } }
        public event StateTrackingHandler Reverting { add { _reverting += value; } remove { _reverting -= value; } }
        public event EventHandler<ItemEventArgs<object>> DataContextChanging { add { _dataContextChanging += value; } remove { _dataContextChanging -= value; } }
        public event EventHandler<ItemEventArgs<object>> DataContextChanged { add { _dataContextChanged += value; } remove { _dataContextChanged -= value; } }

        #endregion

        #region Properties

        /// <summary>
        /// Attached flag that opts a control out of change tracking. It defaults to false, so every
        /// matching control is tracked unless it is set.
        /// </summary>
        public static readonly DependencyProperty IsUntrackableProperty = DependencyProperty.RegisterAttached(
            "IsUntrackable", typeof(bool), typeof(StateTrackingUserControl)
        );

        public static void SetIsUntrackable(Control control, bool value)
        {
            control.SetValue(IsUntrackableProperty, value);
        }

        public static bool GetIsUntrackable(Control control)
        {
            return (bool)control.GetValue(IsUntrackableProperty);
        }

        /// <summary>
        /// Current lifecycle of the bound entity: Added or Opened when bound, Modified after an
        /// edit, Saved after a successful save.
        /// </summary>
        public static readonly DependencyProperty DataContextStateProperty = DependencyProperty.Register(
            "DataContextState", typeof(DataContextState), typeof(StateTrackingUserControl)
        );
        public DataContextState DataContextState
        {
            get { return (DataContextState)GetValue(StateTrackingUserControl.DataContextStateProperty); }
            set { SetValue(StateTrackingUserControl.DataContextStateProperty, value); }
        }

        /// <summary>
        /// Used with DataContextName to build the prompt text. If either is null or whitespace, the
        /// generic question is shown instead.
        /// </summary>
        public static readonly DependencyProperty DataContextTypeNameProperty = DependencyProperty.Register(
            "DataContextTypeName", typeof(string), typeof(StateTrackingUserControl)
        );
        public string DataContextTypeName
        {
            get { return (string)GetValue(StateTrackingUserControl.DataContextTypeNameProperty); }
            set { SetValue(StateTrackingUserControl.DataContextTypeNameProperty, value); }
        }

        public static DependencyProperty DataContextNameProperty = DependencyProperty.Register(
            "DataContextName", typeof(string), typeof(StateTrackingUserControl)
        );
        public string DataContextName
        {
            get { return (string)GetValue(StateTrackingUserControl.DataContextNameProperty); }
            set { SetValue(StateTrackingUserControl.DataContextNameProperty, value); }
        }

        protected string DataContextNameMessagePrefix { get; set; }
        protected string DataContextNameMessageSuffix { get; set; }
        protected bool HideDataContextNameMessageQuotes { get; set; }

        public static DependencyProperty IsTitleHiddenProperty = DependencyProperty.Register(
            "IsTitleHidden", typeof(bool), typeof(StateTrackingUserControl)
        );
        public bool IsTitleHidden
        {
            get { return (bool)base.GetValue(StateTrackingUserControl.IsTitleHiddenProperty); }
            set { base.SetValue(StateTrackingUserControl.IsTitleHiddenProperty, value); }
        }

        public static DependencyProperty IsAnyValueChangedProperty = DependencyProperty.Register(
            "IsAnyValueChanged", typeof(bool), typeof(StateTrackingUserControl)
        );
        /// <summary>
        /// The setter is private, so only this class's tracking, save and revert paths raise or
        /// clear the flag.
        /// </summary>
        public bool IsAnyValueChanged
        {
            get { return (bool)base.GetValue(StateTrackingUserControl.IsAnyValueChangedProperty); }
            private set { base.SetValue(StateTrackingUserControl.IsAnyValueChangedProperty, value); }
        }

        public string DefaultDialogTitle { get; set; }

        #endregion

        #region Constructors

        protected StateTrackingUserControl()
        {
            Loaded += StateTrackingUserControl_Loaded;
            base.DataContextChanged += StateTrackingUserControl_DataContextChanged;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Unhooks itself first, so the command bindings and the navigator and window subscriptions
        /// are added only once, even if the control is loaded again.
        /// </summary>
        private void StateTrackingUserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= StateTrackingUserControl_Loaded;

            CommandBindings.Add(new CommandBinding(ApplicationCommands.Save, Save_Executed));
            CommandBindings.Add(new CommandBinding(Commands.Revert, Revert_Executed));

            _navigator = Extensions.FindNavigator(this);
            if (_navigator != null)
            {
                IsVisibleChanged += StateTrackingUserControl_IsVisibleChanged;
                // IsVisibleChanged fires only on later changes, so a control that is already
                // visible is subscribed to the navigator here by hand.
                if (IsVisible) StateTrackingUserControl_IsVisibleChanged(this, new DependencyPropertyChangedEventArgs(UIElement.IsVisibleProperty, false, true));
            }

            Window window = Window.GetWindow(this);
            if (window != null) window.Closing += Window_Closing;
        }

        /// <summary>
        /// Handlers are removed before anything else so that controls refilled by the new data do
        /// not mark the screen as changed. A null DataContext stops here after DataContextChanging,
        /// leaving tracking off until the next entity is set.
        /// </summary>
        private void StateTrackingUserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            DisableInteractionTracking();

            if (_dataContextChanging != null) _dataContextChanging(sender, new ItemEventArgs<object>(args.OldValue));

            if (DataContext == null) return;

            _checkBoxes = new List<CheckBox>();
            _radioButtons = new List<RadioButton>();
            _textBoxes = new List<TextBox>();
            _datePickers = new List<DatePicker>();
            _comboBoxes = new List<ComboBox>();
            _sliders = new List<Slider>();

            // The DataContext must be an EntityObject; any other type makes this cast throw.
            DataContextState = FromOpenedEntity((EntityObject)DataContext);

            if (_dataContextChanged != null) _dataContextChanged(sender, new ItemEventArgs<object>(args.NewValue));

            EnableInteractionTracking();
        }

        private void StateTrackingUserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            bool isVisible = (bool)args.NewValue;
            // Only the visible screen answers the navigator's Requested event, so hidden screens never prompt.
            if (isVisible) _navigator.Requested += Navigator_NavigationRequested;
            else _navigator.Requested -= Navigator_NavigationRequested;
        }

        /// <summary>
        /// Returns true when the caller may go on: nothing changed, the user saved successfully,
        /// chose No, or the control is hidden or unbound. It returns false on Cancel or a failed
        /// save. It passes keepOpen true, so Save and Revert are told the screen is not closing.
        /// </summary>
        public bool AskToSaveChanges()
        {
            CancelEventArgs args = new CancelEventArgs();
            StateTrackingUserControl_Closing(args, true);
            return !args.Cancel;
        }

        /// <summary>
        /// A new entity is treated as closing on navigation; an existing one is treated as staying
        /// open.
        /// </summary>
        private void Navigator_NavigationRequested(object sender, CancelEventArgs args)
        {
            StateTrackingUserControl_Closing(args, DataContextState != Controls.DataContextState.Added);
        }

        private void Window_Closing(object sender, CancelEventArgs args)
        {
            StateTrackingUserControl_Closing(args);
        }

        /// <summary>
        /// Controls are reset only for a fresh load: scroll viewers go to the top, and a new entity
        /// goes back to the first tab. After a revert, the flag is consumed instead.
        /// </summary>
        private void EnableInteractionTracking()
        {
            if (!_isDataContextChangeDueToReversion)
            {
                foreach (ScrollViewer scrollViewer in this.FindDescendants<ScrollViewer>()) scrollViewer.ScrollToTop();

                if (((EntityObject)DataContext).EntityState == EntityState.Added)
                {
                    TabControl tabControl;
                    if ((tabControl = this.FindDescendant<TabControl>()) != null) tabControl.SelectedIndex = 0;
                }
            }
            else
            {
                _isDataContextChangeDueToReversion = false;
            }

            // Background priority runs below the dispatcher's binding and render work, so the new
            // values reach the controls before any handler is attached.
            Dispatcher.BeginInvoke((Action)delegate
            {
                System.Threading.Thread.Sleep(500);

                // If two DataContext changes queue two delegates, only the first to run
                // subscribes, so each control gets one handler.
                if (_isInteractionTrackingEnabled) return;

                _checkBoxes.AddRange(this.FindDescendants<CheckBox>(delegate(CheckBox e) { return !GetIsUntrackable(e); }));
                _radioButtons.AddRange(this.FindDescendants<RadioButton>(delegate(RadioButton e) { return !GetIsUntrackable(e); }));
                _textBoxes.AddRange(this.FindDescendants<TextBox>(delegate(TextBox e) { return !GetIsUntrackable(e); }));
                _datePickers.AddRange(this.FindDescendants<DatePicker>(delegate(DatePicker e) { return !GetIsUntrackable(e); }));
                _comboBoxes.AddRange(this.FindDescendants<ComboBox>(delegate(ComboBox e) { return !GetIsUntrackable(e); }));
                _sliders.AddRange(this.FindDescendants<Slider>(delegate(Slider e) { return !GetIsUntrackable(e); }));

                foreach (CheckBox checkBox in _checkBoxes)
                {
                    checkBox.Checked += Control_ValueChanged;
                    checkBox.Unchecked += Control_ValueChanged;
                }

                foreach (RadioButton radioButton in _radioButtons) radioButton.Checked += Control_ValueChanged;
                foreach (TextBox textBox in _textBoxes) textBox.TextChanged += Control_ValueChanged;
                foreach (DatePicker datePicker in _datePickers) datePicker.SelectedDateChanged += Control_ValueChanged;
                foreach (ComboBox comboBox in _comboBoxes) comboBox.SelectionChanged += Control_ValueChanged;
                foreach (Slider slider in _sliders) slider.ValueChanged += Control_ValueChanged;

                _isInteractionTrackingEnabled = true;
            }, System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>
        /// Unsubscribes by walking the current visual tree rather than the stored lists, so it
        /// reaches the controls present now.
        /// </summary>
        private void DisableInteractionTracking()
        {
            _isInteractionTrackingEnabled = false;
            IsAnyValueChanged = false;

            foreach (CheckBox checkBox in this.FindDescendants<CheckBox>(delegate(CheckBox e) { return !GetIsUntrackable(e); }))
            {
                checkBox.Checked -= Control_ValueChanged;
                checkBox.Unchecked -= Control_ValueChanged;
            }

            foreach (RadioButton radioButton in this.FindDescendants<RadioButton>(delegate(RadioButton e) { return !GetIsUntrackable(e); }))
            {
                radioButton.Checked -= Control_ValueChanged;
            }

            foreach (TextBox textBox in this.FindDescendants<TextBox>(delegate(TextBox e) { return !GetIsUntrackable(e); }))
            {
                textBox.TextChanged -= Control_ValueChanged;
            }

            foreach (DatePicker datePicker in this.FindDescendants<DatePicker>(delegate(DatePicker e) { return !GetIsUntrackable(e); }))
            {
                datePicker.SelectedDateChanged -= Control_ValueChanged;
            }

            foreach (ComboBox comboBox in this.FindDescendants<ComboBox>(delegate(ComboBox e) { return !GetIsUntrackable(e); }))
            {
                comboBox.SelectionChanged -= Control_ValueChanged;
            }

            foreach (Slider slider in this.FindDescendants<Slider>(delegate(Slider e) { return !GetIsUntrackable(e); }))
            {
                slider.ValueChanged -= Control_ValueChanged;
            }
        }

        /// <summary>
        /// Call this when a subtree is added at run time. The addition itself counts as a change,
        /// and its input controls are hooked after a short delay. The element is returned unchanged
        /// so the call can wrap an expression.
        /// </summary>
        protected UIElement Track(UIElement element)
        {
            if (!_isInteractionTrackingEnabled) return element;

            OnValueChanged();

            Dispatcher.BeginInvoke((Action)delegate
            {
                System.Threading.Thread.Sleep(250);

                foreach (CheckBox checkBox in element.FindThisOrDescendants<CheckBox>(delegate(CheckBox e) { return !GetIsUntrackable(e); }))
                {
                    _checkBoxes.Add(checkBox);
                    checkBox.Checked += Control_ValueChanged;
                    checkBox.Unchecked += Control_ValueChanged;
                }

                foreach (RadioButton radioButton in element.FindThisOrDescendants<RadioButton>(delegate(RadioButton e) { return !GetIsUntrackable(e); }))
                {
                    _radioButtons.Add(radioButton);
                    radioButton.Checked += Control_ValueChanged;
                }

                foreach (TextBox textBox in element.FindThisOrDescendants<TextBox>(delegate(TextBox e) { return !GetIsUntrackable(e); }))
                {
                    _textBoxes.Add(textBox);
                    textBox.TextChanged += Control_ValueChanged;
                }

                foreach (DatePicker datePicker in element.FindThisOrDescendants<DatePicker>(delegate(DatePicker e) { return !GetIsUntrackable(e); }))
                {
                    _datePickers.Add(datePicker);
                    datePicker.SelectedDateChanged += Control_ValueChanged;
                }

                foreach (ComboBox comboBox in element.FindThisOrDescendants<ComboBox>(delegate(ComboBox e) { return !GetIsUntrackable(e); }))
                {
                    _comboBoxes.Add(comboBox);
                    comboBox.SelectionChanged += Control_ValueChanged;
                }

                foreach (Slider slider in element.FindThisOrDescendants<Slider>(delegate(Slider e) { return !GetIsUntrackable(e); }))
                {
                    _sliders.Add(slider);
                    slider.ValueChanged += Control_ValueChanged;
                }
            }, System.Windows.Threading.DispatcherPriority.Background);

            return element;
        }

        /// <summary>
        /// Mirror of Track for a subtree being removed: the removal counts as a change, and its
        /// controls leave the lists and lose their handlers.
        /// </summary>
        protected UIElement Untrack(UIElement element)
        {
            if (!_isInteractionTrackingEnabled) return element;

            OnValueChanged();

            Dispatcher.BeginInvoke((Action)delegate
            {
                System.Threading.Thread.Sleep(250);

                foreach (CheckBox checkBox in element.FindThisOrDescendants<CheckBox>(delegate(CheckBox e) { return !GetIsUntrackable(e); }))
                {
                    _checkBoxes.Remove(checkBox);
                    checkBox.Checked -= Control_ValueChanged;
                    checkBox.Unchecked -= Control_ValueChanged;
                }

                foreach (RadioButton radioButton in element.FindThisOrDescendants<RadioButton>(delegate(RadioButton e) { return !GetIsUntrackable(e); }))
                {
                    _radioButtons.Remove(radioButton);
                    radioButton.Checked -= Control_ValueChanged;
                }

                foreach (TextBox textBox in element.FindThisOrDescendants<TextBox>(delegate(TextBox e) { return !GetIsUntrackable(e); }))
                {
                    _textBoxes.Remove(textBox);
                    textBox.TextChanged -= Control_ValueChanged;
                }

                foreach (DatePicker datePicker in element.FindThisOrDescendants<DatePicker>(delegate(DatePicker e) { return !GetIsUntrackable(e); }))
                {
                    _datePickers.Remove(datePicker);
                    datePicker.SelectedDateChanged -= Control_ValueChanged;
                }

                foreach (ComboBox comboBox in element.FindThisOrDescendants<ComboBox>(delegate(ComboBox e) { return !GetIsUntrackable(e); }))
                {
                    _comboBoxes.Remove(comboBox);
                    comboBox.SelectionChanged -= Control_ValueChanged;
                }

                foreach (Slider slider in element.FindThisOrDescendants<Slider>(delegate(Slider e) { return !GetIsUntrackable(e); }))
                {
                    _sliders.Remove(slider);
                    slider.ValueChanged -= Control_ValueChanged;
                }
            }, System.Windows.Threading.DispatcherPriority.Background);

            return element;
        }

        private void Control_ValueChanged(object sender, RoutedEventArgs args)
        {
            OnValueChanged();
        }

        /// <summary>
        /// Changes are ignored while the control is hidden unless isForced is true. A new entity
        /// keeps the Added state so that Save still knows it is an insert.
        /// </summary>
        protected virtual void OnValueChanged(bool isForced = false)
        {
            if (!IsVisible && !isForced) return;

            IsAnyValueChanged = true;
            if (DataContextState != Controls.DataContextState.Added) DataContextState = Controls.DataContextState.Modified;
        }

        public abstract bool IsSourceChanged();

        /// <summary>
        /// Window closing uses keepOpen false, so Save and Revert are told the screen is closing.
        /// </summary>
        private void StateTrackingUserControl_Closing(CancelEventArgs args)
        {
            StateTrackingUserControl_Closing(args, false);
        }

        /// <summary>
        /// Shared prompt for leaving the data. It returns without asking when there is no data, the
        /// control is hidden, or neither the controls nor the derived IsSourceChanged report a
        /// change. args.Cancel is set only when the user cancels or the save fails.
        /// </summary>
        private void StateTrackingUserControl_Closing(CancelEventArgs args, bool keepOpen)
        {
            if (DataContext == null || !IsVisible) return;
            this.UpdateLostFocusBindingSources();

            if (!IsAnyValueChanged && !IsSourceChanged()) return;

            // Example: type name "Order", name "1001", no prefix or suffix, quotes shown, gives
            // "Do you want to save changes to the order '1001'?". With prefix "#" and
            // HideDataContextNameMessageQuotes set, it gives "to the order #1001?".
            YesNoCancelDialog dialog = new YesNoCancelDialog
            {
                Title = DefaultDialogTitle,
                Message = string.IsNullOrWhiteSpace(DataContextTypeName) || string.IsNullOrWhiteSpace(DataContextName)
                    ? "Do you want to save changes?"
                    : string.Format("Do you want to save changes to the {0} {2}{4}{1}{4}{3}?", DataContextTypeName.ToLower(), DataContextName,
                            !string.IsNullOrEmpty(DataContextNameMessagePrefix) ? DataContextNameMessagePrefix : string.Empty,
                            !string.IsNullOrEmpty(DataContextNameMessageSuffix) ? DataContextNameMessageSuffix : string.Empty,
                            HideDataContextNameMessageQuotes ? string.Empty : "'"
                    ),
                Owner = Window.GetWindow(this)
            };

            bool? result = dialog.ShowDialog();
            // A dialog closed without a true result counts the same as Cancel and blocks the close
            // or navigation.
            if (result.HasValue && result.Value && dialog.YesNoCancelResult != YesNoCancelResult.Cancel)
            {
                if (dialog.YesNoCancelResult == YesNoCancelResult.Yes)
                {
                    // A failed validation keeps the user on the screen with the edits intact.
                    if (!Save(DataContextState == Controls.DataContextState.Added, !keepOpen)) args.Cancel = true;
                    else DataContextState = Controls.DataContextState.Saved;
                }
                else if (dialog.YesNoCancelResult == YesNoCancelResult.No)
                {
                    Revert(DataContextState == Controls.DataContextState.Added, !keepOpen);
                }
            }
            else
            {
                args.Cancel = true;
            }
        }

        /// <summary>
        /// Handler for ApplicationCommands.Save. After a successful save inside a
        /// StateTrackingDialog, Window_Closing is detached first so closing the dialog does not
        /// prompt a second time.
        /// </summary>
        protected void Save_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            bool isAdd = DataContextState == Controls.DataContextState.Added;
            if (Save(isAdd, false))
            {
                DataContextState = Controls.DataContextState.Saved;

                Window window = Window.GetWindow(this);
                if (window is StateTrackingDialog)
                {
                    window.Closing -= Window_Closing;
                    window.DialogResult = true;
                    window.Close();
                }
            }
        }

        /// <summary>
        /// Validation runs first: the control tree through the Validation extension, then the
        /// overridable Validate. Only if both pass are the events raised around CommitToSource. The
        /// caller, not this method, moves the state to Saved.
        /// </summary>
        protected bool Save(bool isAdd, bool isClosing)
        {
            if (!Belvovan.Windows.Validation.Extensions.Validate(this, false) || !Validate(isAdd)) return false;

            if (_saving != null) _saving(this, new StateTrackingEventArgs(isAdd, isClosing));
            CommitToSource();
            if (_saved != null) _saved(this, new StateTrackingEventArgs(isAdd, isClosing));

            IsAnyValueChanged = false;
            return true;
        }

        /// <summary>
        /// Handler for the Revert command. It always discards, then closes a hosting
        /// StateTrackingDialog with a false result without a second prompt.
        /// </summary>
        protected void Revert_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            bool isAdd = DataContextState == Controls.DataContextState.Added;
            Revert(isAdd, false);

            Window window = Window.GetWindow(this);
            if (window is StateTrackingDialog)
            {
                window.Closing -= Window_Closing;
                window.DialogResult = false;
                window.Close();
            }
        }

        /// <summary>
        /// Reverting raises Reverting, then only reloads an existing entity. A new one is left for
        /// the caller to replace.
        /// </summary>
        protected void Revert(bool isAdd, bool isClosing)
        {
            if (_reverting != null) _reverting(this, new StateTrackingEventArgs(isAdd, isClosing));

            if (!isAdd && DataContext != null) // always set a new DataContext for an add/edit dialog
            {
                _isDataContextChangeDueToReversion = true;

                object dataContext = DataContext;
                // Clearing DataContext runs the change handler, which switches tracking off.
                // Setting it back runs the handler again and turns tracking back on with the
                // reloaded values.
                DataContext = null;
                RevertFromSource();

                // When closing, DataContext stays null, and the reversion flag stays set until the
                // next entity is bound.
                if (!isClosing)
                {
                    DataContext = dataContext;
                    DataContextState = Controls.DataContextState.Opened;
                }
            }

            IsAnyValueChanged = false;
        }

        public abstract void CommitToSource();

        public abstract void RevertFromSource();
        
        /// <summary>
        /// Marks the screen as clean and opened without touching the event subscriptions.
        /// </summary>
        public void ResetInteractionTracking()
        {
            DataContextState = Controls.DataContextState.Opened;
            IsAnyValueChanged = false;
        }

        /// <summary>
        /// Hook for derived checks beyond binding validation; returning false stops Save before any
        /// event or commit.
        /// </summary>
        protected virtual bool Validate(bool isAdd)
        {
            return true;
        }

        /// <summary>
        /// Only an Added entity maps to Added; every other EntityState, including Modified, maps to
        /// Opened.
        /// </summary>
        internal static DataContextState FromOpenedEntity(EntityObject entity)
        {
            return entity.EntityState == EntityState.Added ? DataContextState.Added : DataContextState.Opened;
        }

        /// <summary>
        /// Added maps to Added, Modified maps to Modified, and every other EntityState maps to
        /// NotApplicable.
        /// </summary>
        internal static DataContextState FromChangedEntity(EntityObject entity)
        {
            return entity.EntityState == EntityState.Added ? DataContextState.Added :
                (entity.EntityState == EntityState.Modified ? DataContextState.Modified : DataContextState.NotApplicable);
        }

        #endregion
    }
}
