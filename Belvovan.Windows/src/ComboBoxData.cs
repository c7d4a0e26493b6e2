using System.Windows.Media;

namespace Belvovan.Windows
{
    /// <summary>
    /// An option for a list or menu: the value it stands for and the text shown for it.
    /// </summary>
    public class ComboBoxData
    {
        public object Value { get; set; }

        public string Description { get; set; }

        public ImageSource Icon { get; set; }

        public ComboBoxData(object value, string description)
        {
            Value = value;
            Description = description;
        }

        public override string ToString()
        {
            return Description;
        }
    }

    /// <summary>
    /// An option shown under a group heading.
    /// </summary>
    public class ComboBoxDataWithGrouping : ComboBoxData
    {
        public string Grouping { get; set; }

        public ComboBoxDataWithGrouping(object value, string description, string grouping) : base(value, description)
        {
            Grouping = grouping;
        }
    }
}
