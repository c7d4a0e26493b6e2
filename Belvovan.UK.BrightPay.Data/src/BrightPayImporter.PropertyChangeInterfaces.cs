using System.ComponentModel;
using System.Data.SQLite;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class BrightPayImporter : INotifyPropertyChanging, INotifyPropertyChanged
    {
    }
}
