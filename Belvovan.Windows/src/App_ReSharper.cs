namespace Belvovan.Windows
{
    //WPF app.xaml compiled code file cannot be seen by ReSharper
    public class App_ReSharper
    {
    }
}
