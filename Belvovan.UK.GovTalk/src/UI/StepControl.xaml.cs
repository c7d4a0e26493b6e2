/*
 * Canvas-based WPF control for one step. It exposes State and Geometry as dependency properties,
 * so bindings, styles and animations can drive them. The CLR wrappers only call GetValue and
 * SetValue on the registered properties, so no other logic runs when they change.
 */
namespace Belvovan.UK.GovTalk.UI
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    internal partial class StepControl : Canvas
    {
        /// <summary>
        /// A step reports StepState.Idle until a value is set.
        /// </summary>
        public static readonly DependencyProperty StateProperty =
            DependencyProperty.Register(
                "State", typeof(StepState), typeof(StepControl), new PropertyMetadata(StepState.Idle));

        /// <summary>
        /// No metadata is given, so the default value is null.
        /// </summary>
        public static readonly DependencyProperty GeometryProperty =
            DependencyProperty.Register(
                "Geometry", typeof(Geometry), typeof(StepControl));

        public StepControl()
        {
            InitializeComponent();
        }

        public StepState State
        {
            get
            {
                return (StepState)GetValue(StateProperty);
            }

            set
            {
                SetValue(StateProperty, value);
            }
        }

        public Geometry Geometry
        {
            get
            {
                return (Geometry)GetValue(GeometryProperty);
            }

            set
            {
                SetValue(GeometryProperty, value);
            }
        }
    }
}
