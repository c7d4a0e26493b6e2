/*
 * Shows the employer's payroll calendar in a week or month view and lets the user add and edit
 * calendar notes. On its first load it picks a selected day that lies inside the payroll calendar.
 * After that it reloads the employer's days whenever the control becomes visible again. The note
 * commands save pending changes, open a NoteDialog and reload the days only when the dialog is
 * accepted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Controls;
using Window = System.Windows.Window;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.Workings;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using Point = System.Windows.Point;
using UserControl = Belvovan.UK.BrightPay.Controls.UserControl;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightPay.UI.Employers.Calendar;

public partial class EmployerCalendarControl : UserControl, INavigationPathHandler
{
    /// <summary>
    /// Starts as Month. GoToPage_Executed switches it from the command parameter.
    /// </summary>
    public static readonly DependencyProperty ViewProperty = DependencyProperty.Register("View", typeof(EmployerCalendarControlView), typeof(EmployerCalendarControl), new PropertyMetadata(EmployerCalendarControlView.Month));

    public static readonly DependencyProperty IsFilterPopupOpenProperty = DependencyProperty.Register("IsFilterPopupOpen", typeof(bool), typeof(EmployerCalendarControl), null);

    public static readonly DependencyProperty SelectedDayProperty = DependencyProperty.Register("SelectedDay", typeof(EmployerDay), typeof(EmployerCalendarControl), new PropertyMetadata(null));

    public EmployerCalendarControlView View
    {
        get
        {
            return (EmployerCalendarControlView)GetValue(ViewProperty);
        }
        set
        {
            SetValue(ViewProperty, value);
        }
    }

    public bool IsFilterPopupOpen
    {
        get
        {
            return (bool)GetValue(IsFilterPopupOpenProperty);
        }
        set
        {
            SetValue(IsFilterPopupOpenProperty, value);
        }
    }

    public EmployerDay SelectedDay
    {
        get
        {
            return (EmployerDay)GetValue(SelectedDayProperty);
        }
        set
        {
            SetValue(SelectedDayProperty, value);
        }
    }

    public EmployerCalendarControl()
    {
        InitializeComponent();
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs args)
    {
        // Unsubscribes first so the initial day is chosen only once, even if the control is loaded
        // again.
        Loaded -= UserControl_Loaded;
        DateTime today = DateTimeUtilities.UtcToday;
        // Clamps today into the payroll calendar. A date before its start selects the first day,
        // and a date on or after the following calendar's start selects the last day (that start
        // minus one day). Any other date selects today.
        if (today < Constants.StartOfPayrollCalendar)
        {
            SelectedDay = Entities.Employer.GetDay(Entities, Constants.StartOfPayrollCalendar);
        }
        else if (today >= Constants.StartOfFollowingPayrollCalendar)
        {
            SelectedDay = Entities.Employer.GetDay(Entities, Constants.StartOfFollowingPayrollCalendar.AddDays(-1));
        }
        else
        {
            SelectedDay = Entities.Employer.GetDay(Entities, today);
        }

        // Subscribed only after the first load, so the days are reloaded on later changes to
        // visible and not on first display.
        IsVisibleChanged += UserControl_IsVisibleChanged;
    }

    private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
        // Reacts only when the control becomes visible. Hiding it, or a value that is not a bool,
        // does nothing.
        if (args.NewValue is not bool || !(bool)args.NewValue)
        {
            return;
        }

        Entities.Employer.RefreshDays(Entities);
    }

    void INavigationPathHandler.Navigate(NavigationPath navigationPath)
    {
    }

    private void GoToPage_Executed(object sender, ExecutedRoutedEventArgs args)
    {
        args.Handled = true;
        View = (EmployerCalendarControlView)args.Parameter;
    }

    private void New_Executed(object sender, ExecutedRoutedEventArgs args)
    {
        // Commits pending changes before the new note is added, so the dialog works on top of a
        // saved state.
        Entities.SaveChanges();
        // The note is dated on the selected day, or on today in UTC when no day is selected.
        var note = new EmployerCalendarNote { Date = SelectedDay?.Date ?? DateTimeUtilities.UtcToday };
        Entities.EmployerCalendarNotes.AddObject(note);
        var dialog = new NoteDialog(note)
        {
            Title = "Add Note to Calendar",
            Owner = Window.GetWindow(this)
        };

        if (dialog.ShowDialog().GetValueOrDefault())
        {
            Entities.Employer.RefreshDays(Entities);
        }
    }

    private void Edit_Executed(object sender, ExecutedRoutedEventArgs args)
    {
        // The command parameter must be a boxed long note id. Any other parameter, or an id with
        // no matching note, leaves the command doing nothing.
        if (args.Parameter is not long id)
        {
            return;
        }

        EmployerCalendarNote note = Entities.EmployerCalendarNotes.FirstOrDefault(e => e.Id == id);
        if (note == null)
        {
            return;
        }

        Entities.SaveChanges();
        var dialog = new NoteDialog(note)
        {
            Title = "Edit Note",
            Owner = Window.GetWindow(this)
        };

        if (dialog.ShowDialog().GetValueOrDefault())
        {
            Entities.Employer.RefreshDays(Entities);
        }
    }

    protected void FrameworkElement_MouseEnter(object sender, MouseEventArgs args)
    {
        if (sender is FrameworkElement c)
        {
            c.BringToFront();
        }
    }

    #region Nested type: EmployerCalendarControlView

    public enum EmployerCalendarControlView
    {
        Week,
        Month
    }

    #endregion
}
