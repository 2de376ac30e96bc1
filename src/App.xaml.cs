/*
 * Starts the viewer either as a window or as a console converter, depending on how many
 * command-line arguments arrive. With zero or one argument the main window is created, imports the
 * file if one is given, and is shown. With two or more, the process attaches to the parent console
 * and passes every argument to the log converter, or shows the expected usage when there is no
 * console. Unhandled UI-thread exceptions are shown in a message box and logged through the main
 * window's logger when one exists.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;

namespace SPICE3LogViewer
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        MainWindow _mainWindow;
        private const int ATTACH_PARENT_PROCESS = -1;

        [DllImport("kernel32", SetLastError = true)]
        static extern bool AttachConsole(int dwProcessId);
        
        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            var text = "The following error has occurred:\n";
            // Walks the inner-exception chain so each nested message gets its own line.
            for (var error = e.Exception; error != null; error = error.InnerException)
            {
                text += "\n" + error.Message;
            }
            MessageBox.Show(text, "ERROR");
            // Marking the exception as handled keeps the application running after the message box
            // closes.
            e.Handled = true;

            _mainWindow?.Logger?.Error(e.Exception.ToString());
        }

        private void App_Startup(object sender, StartupEventArgs e)
        {
            //Auto-upgrade
            if (SPICE3LogViewer.Properties.Settings.Default.UpgradeRequired)
            {
                // Migrates previously stored user settings, then clears the flag and saves so this
                // runs only once.
                SPICE3LogViewer.Properties.Settings.Default.Upgrade();
                SPICE3LogViewer.Properties.Settings.Default.UpgradeRequired = false;
                SPICE3LogViewer.Properties.Settings.Default.Save();
            }

            // Check if in GUI mode
            if (e.Args.Length <= 1)
            {
                // start main window
                _mainWindow = new MainWindow();
                var wait = true;
                try
                {
                    if (e.Args.Length > 0)
                    {
                        _mainWindow.ImportFile(e.Args[0]);
                    }
                }
                catch(Exception ex)
                {
                    // When the import fails, the finally block requests shutdown before the
                    // exception propagates, so the window is never shown.
                    wait = false;
                    throw ex;
                }
                finally
                {
                    if(!wait)
                    {
                        App.Current.Shutdown();
                    }
                }
                _mainWindow.Show();
            }
            else
            {
                // GUI mode was not desired - start in command line mode
                if (AttachConsole(ATTACH_PARENT_PROCESS)) {
                    // working in a shell environment
                    var converter = new LogConverter();
                    converter.ConvertLog(e.Args);
                } else { 
                    // working outside a shell environment
                    MessageBox.Show("Expected arguments:\nlogName imgName fiedSize[µm] imgSize [center] [startObject] [objectCount] [openImage]", "Wrong number of arguments.",
                                MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                App.Current.Shutdown();
            }
        }
    }
}
