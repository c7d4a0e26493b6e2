/*
 * Defines a tab content control with three dependency properties, IsActioning, Number and Label,
 * so XAML can bind, style or animate them.
 */
namespace Belvovan.UK.BrightPay.UI
{
   using System.Windows;
   using System.Windows.Controls;

   public partial class NavigationTabContentControl : UserControl
   {
      /// <summary>
      /// Registered without metadata, so the defaults are false, 0 and null, and no change
      /// callbacks run.
      /// </summary>
      public static readonly DependencyProperty IsActioningProperty = DependencyProperty.Register("IsActioning", typeof(bool), typeof(NavigationTabContentControl));
      public static readonly DependencyProperty NumberProperty = DependencyProperty.Register("Number", typeof(int), typeof(NavigationTabContentControl));
      public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(NavigationTabContentControl));

      /// <summary>
      /// The wrappers only forward to GetValue and SetValue, because XAML bindings bypass them and
      /// any extra logic here would not run.
      /// </summary>
      public bool IsActioning
      {
         get
         {
            return (bool)this.GetValue(NavigationTabContentControl.IsActioningProperty);
         }

         set
         {
            this.SetValue(NavigationTabContentControl.IsActioningProperty, value);
         }
      }

      public int Number
      {
         get
         {
            return (int)this.GetValue(NavigationTabContentControl.NumberProperty);
         }

         set
         {
            this.SetValue(NavigationTabContentControl.NumberProperty, value);
         }
      }

      public string Label
      {
         get
         {
            return (string)this.GetValue(NavigationTabContentControl.LabelProperty);
         }

         set
         {
            this.SetValue(NavigationTabContentControl.LabelProperty, value);
         }
      }

      public NavigationTabContentControl()
      {
         this.InitializeComponent();
      }
   }
}
