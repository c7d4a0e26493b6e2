using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.IE.BrightPay.Data;
using Belvovan.Windows;
using Belvovan.Windows.Controls;

namespace Belvovan.IE.BrightPay.UI.AutoEnrolment
{
    public partial class AecsPeriodLogsControl
    {
        public const string RequestDescription = "Request";
        public const string DeletionRequestDescription = "Undo Request";
        public const string AcknowledgementDescription = "NAERSA Acknowledgement";
        public const string ResponseDescription = "NAERSA Response";
        
        #region Properties

        public CollectionViewSource ViewSource { get; }

        /// <summary>
        /// This is null when the DataContext is not a Period, and the list is then left empty.
        /// </summary>
        private Period Period => DataContext as Period;

        #endregion

        #region Constructors

        public AecsPeriodLogsControl()
        {
            ViewSource = new CollectionViewSource { Source = new ObservableCollection<AecsLogsDialog_Message>() };
            // The two sorts group the messages by Aecs, newest Id first. Within each group, the
            // newest message comes first, so each Response sits above its Acknowledgement and
            // Request.
            ViewSource.SortDescriptions.Add(new SortDescription { PropertyName = "Aecs.Id", Direction = ListSortDirection.Descending });
            ViewSource.SortDescriptions.Add(new SortDescription { PropertyName = "DateTime", Direction = ListSortDirection.Descending });

            InitializeComponent();
        }

        #endregion

        #region Methods

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Do not perform any logic when the Loaded event has not been fired yet
            if(IsLoaded == false)
                return;

            // Source is always set to this collection in the constructor, so the cast holds.
            ObservableCollection<AecsLogsDialog_Message> list = (ObservableCollection<AecsLogsDialog_Message>)ViewSource.Source;

            // Clear the list regardless. We will build it back up, providing we have a period on screen
            list.Clear();

            // Sanity check to ensure we have a Period dataitem
            if(Period == null)
                return;

            // Because we are showing the reference of each item, sort it in descending order so we can refer to its associated messages

            AecsLogsDialog logDialog = Window.GetWindow(this) as AecsLogsDialog;
            // The behaviour is read once, before the list is built. It is reset to None at the
            // end, so the auto-select runs for only one DataContext change.
            AecsLogsDialogBehaviour behaviour = logDialog?.Behaviour ?? AecsLogsDialogBehaviour.None;

            AecsLogsDialog_Message selectThis = null;

            foreach(Aecs aecs in Period.Aecss.OrderByDescending(e => e.Id))
            {
                // Now logically determine which line items are to be deleted. This requires a lot of checks against AecsLineItem,
                // PreviousAecsLineItem and Payslip items. It's better to reuse the existing extension method
                int associationsCount = 0;

                // The count of line items to delete is only needed for an undo request that was
                // actually sent.
                if(aecs.IsDeletion == true && aecs.RequestDateTime != null)
                    associationsCount = aecs.GetLineItemIdsToDelete().Count;

                if(aecs.RequestDateTime.HasValue)
                    list.Add(new AecsLogsDialog_Message { Aecs = aecs, IsRequest = true, Description = aecs.IsDeletion ? $"{DeletionRequestDescription} – {associationsCount} employee{(associationsCount == 1 ? String.Empty : "s")}" : $"{RequestDescription} – {aecs.PayslipAssociations.Count} employee{(aecs.PayslipAssociations.Count == 1 ? String.Empty : "s")}", DateTime = aecs.RequestDateTime.Value });

                if(aecs.AcknowledgementDateTime.HasValue)
                    list.Add(new AecsLogsDialog_Message { Aecs = aecs, IsRequest = false, Description = AcknowledgementDescription, DateTime = aecs.AcknowledgementDateTime.Value });

                if(aecs.ResponseDateTime.HasValue)
                    list.Add(new AecsLogsDialog_Message { Aecs = aecs, IsRequest = false, Description = ResponseDescription, DateTime = aecs.ResponseDateTime.Value });

                // If we detect a rejection method, select that row for the user
                if(selectThis == null)
                {
                    if(behaviour == AecsLogsDialogBehaviour.AutoSelectLatestResponseWithRejection)
                    {
                        // Selects the entry added last to the list. For the highest Id that added
                        // any entry, this is its Response if it has one, otherwise its
                        // Acknowledgement, otherwise its Request. While the list is still empty
                        // this stays null, and the next Aecs is tried.
                        selectThis = list.LastOrDefault();
                    }
                    else if(behaviour == AecsLogsDialogBehaviour.AutoSelectLatestResponseWithPayslip)
                    {
                        if(logDialog?.BehaviourParameter is Payslip payslip && aecs.PayslipAssociations.Any(e => e.PayslipId == payslip.Id) == true)
                        {
                            // Same rule as the rejection case, but only for an Aecs linked to the
                            // given payslip. Later Aecs are still checked until something is
                            // selected.
                            selectThis = list.LastOrDefault();
                        }
                    }
                }
            }

            // Refresh the SelectedItem of the listbox only here.
            if(selectThis != null)
                _listBox.SelectedItem = selectThis;

            // If the control is hosted in the logs dialog, we reset the Behaviour parameter to None here all times
            // to always allow listbox selection events
            if(logDialog != null)
                logDialog.Behaviour = AecsLogsDialogBehaviour.None;
        }

        /// <summary>
        /// This fires whenever the list selection changes, because the content's DataContext is
        /// bound to SelectedItem. A null selection leaves the content cleared.
        /// </summary>
        private void ContentControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // We allow content control to be a mix of three child controls: Request, Acknowledgement, Response

            // Always clear the content to start with ...
            _contentControl.Content = null;

            // Logical step here is we require the selected message with its Aecs object.
            if(!(args.NewValue is AecsLogsDialog_Message message))
                return;

            // Now create the child control using the details
            if(message.Description.StartsWith(RequestDescription) || message.Description.StartsWith(DeletionRequestDescription))
            {
                _contentControl.Content = new AecsRequestControl(message.Aecs);
                return;
            }
            
            // Acknowledgement and Response descriptions have no suffix, so these use exact
            // matches. An unrecognised description leaves the content empty.
            if(message.Description == AcknowledgementDescription)
            {
                _contentControl.Content = new AecsAcknowledgementControl(message.Aecs);
                return;
            }

            if(message.Description == ResponseDescription)
                _contentControl.Content = new AecsResponseControl(message.Aecs);
        }

        private void Print_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Marked handled so an enclosing binding for the same command does not also run.
            args.Handled = true;

            IInputElement inputElement = _contentControl.Content as IInputElement;

            if(inputElement == null)
            {
                new MessageDialog { Title = "BrightPay 2026", Message = "Please select a message.", Owner = Window.GetWindow(this) }.ShowDialog();
                return;
            }

            // The child control is the command target, so the print is handled by the Request,
            // Acknowledgement or Response view shown. The Period goes along as the parameter.
            ApplicationCommands.Print.Execute(Period, inputElement);
        }

        private void Export_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            IInputElement inputElement = _contentControl.Content as IInputElement;

            if(inputElement == null)
            {
                new MessageDialog { Title = "BrightPay 2026", Message = "Please select a message.", Owner = Window.GetWindow(this) }.ShowDialog();
                return;
            }

            Belvovan.Windows.Commands.Export.Execute(Period, inputElement);
        }

        #endregion
    }
}
