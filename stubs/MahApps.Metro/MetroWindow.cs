// Stand-in for MahApps.Metro, which the NuGet registry here does not serve: only the MetroWindow
// that the program's windows derive from, as a plain WPF window without the Metro look.
using System.Windows;
using System.Windows.Markup;

// Maps the xmlns that the program's XAML uses for the "mah" prefix to this namespace.
[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}
