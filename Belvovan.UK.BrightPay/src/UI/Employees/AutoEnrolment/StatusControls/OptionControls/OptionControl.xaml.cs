/*
 * Reusable option tile made of a title, a description and one button that runs a command. All four
 * values are dependency properties, so the markup can bind to them. The preset subclasses in this
 * folder fill them in from their constructors, which gives each auto-enrolment action a ready-made
 * tile.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.OptionControls
{
  public partial class OptionControl : UserControl
  {
    // ==============================================================================================================
    // Fields
    // ==============================================================================================================

    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(OptionControl));
    public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(nameof(Description), typeof(string), typeof(OptionControl));
    public static readonly DependencyProperty ButtonLabelProperty = DependencyProperty.Register(nameof(ButtonLabel), typeof(string), typeof(OptionControl));
    /// <summary>
    /// Registered as ICommand, so any command object can be assigned, including the Ae commands
    /// that the presets use.
    /// </summary>
    public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(OptionControl));

    // ==============================================================================================================
    // Properties
    // ==============================================================================================================

    public string Title
    {
      get => (string)GetValue(TitleProperty);
      set => SetValue(TitleProperty, value);
    }

    public string Description
    {
      get => (string)GetValue(DescriptionProperty);
      set => SetValue(DescriptionProperty, value);
    }

    public string ButtonLabel
    {
      get => (string)GetValue(ButtonLabelProperty);
      set => SetValue(ButtonLabelProperty, value);
    }

    /// <summary>
    /// This class never sets Command; a preset subclass or the markup has to supply the command
    /// that the button runs.
    /// </summary>
    public ICommand Command
    {
      get => (ICommand)GetValue(CommandProperty);
      set => SetValue(CommandProperty, value);
    }

    // ==============================================================================================================
    // Constructors
    // ==============================================================================================================

    public OptionControl()
    {
      // Base constructors finish before a subclass constructor body starts, so each preset assigns
      // its values after this markup has been loaded.
      InitializeComponent();
    }
  }
}
