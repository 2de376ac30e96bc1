using System.Windows;
using System;
using System.Reflection;

namespace SPICE3LogViewer
{
    /// <summary>
    /// Interaction logic for AboutDialog.xaml
    /// </summary>
    public partial class AboutDialog : Window
    {
        public string DllName { get; }    
        public string DllVersion { get; }
        public string Copyright { get; }

        public AboutDialog()
        {
            var entry = Assembly.GetEntryAssembly();
            // A present attribute with a null value shows as empty text; only a missing attribute
            // shows "Unknown".
            Copyright = entry.GetCustomAttribute(typeof(AssemblyCopyrightAttribute)) is AssemblyCopyrightAttribute copyrightAttribute ? copyrightAttribute.Copyright ?? "" : "Unknown";

            DllName = entry.GetName().Name;
            DllVersion = entry.GetName().Version.ToString();
            // The XAML binds to these properties, so the window is its own data context and the
            // values must be set before InitializeComponent.
            this.DataContext = this;

            // Lets WindowStartupLocation="CenterOwner" center the dialog over the main window.
            Owner = Application.Current.MainWindow;

            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
