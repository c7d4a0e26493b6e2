using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// Lists the steps of a wizard, the current one (Step, counted from 0) in bold.
    /// </summary>
    public class StepProgressPanel : StackPanel
    {
        public static readonly DependencyProperty StepProperty = DependencyProperty.Register(nameof(Step), typeof(int), typeof(StepProgressPanel), new PropertyMetadata(0, (d, a) => ((StepProgressPanel)d).ShowStep()));

        public int Step
        {
            get => (int)GetValue(StepProperty);
            set => SetValue(StepProperty, value);
        }

        public StepProgressPanel()
        {
            Loaded += (s, a) => ShowStep();
        }

        private void ShowStep()
        {
            for (int i = 0; i < Children.Count; i++)
                Children[i].SetValue(TextElement.FontWeightProperty, i == Step ? FontWeights.Bold : FontWeights.Normal);
        }
    }
}
