/*
 * Lets only one copy of the program run, by taking a named system mutex at startup. It then
 * creates the main window, keeps it on top of other windows and lets mouse input pass through it
 * to the windows beneath.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Interop;

namespace HeartyStatusViewer
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        Mutex mutex = new Mutex(false, "HeartyStatusViewer");
        const int GWL_EXSTYLE = (-20);
        const uint WS_EX_TRANSPARENT = 0x00000020;
        [DllImport("user32.dll")]
        private static extern uint GetWindowLong(IntPtr hWnd, int index);

        [DllImport("user32.dll")]
        private static extern uint SetWindowLong(IntPtr hWnd, int index, uint newLong);

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // WaitOne(0) returns at once; false means another process holds the named mutex, so
            // this copy releases its handle and shuts down before creating any window.
            if (mutex.WaitOne(0, false) == false)
            {
                mutex.Close();
                mutex = null;
                this.Shutdown();
                return;
            }
            MainWindow mainWindow = new MainWindow();
            SetSlipThrough(mainWindow);
            mainWindow.Topmost = true;
            mainWindow.Show();
        }
        private void SetSlipThrough(System.Windows.Window window)
        {
            // The native handle exists only from SourceInitialized on, so the style change waits
            // for that event.
            window.SourceInitialized += (sender, e) =>
            {
                var handle = new WindowInteropHelper(window).Handle;
                uint extendedStyle = GetWindowLong(handle, GWL_EXSTYLE);

                // OR-ing keeps the existing extended styles and adds WS_EX_TRANSPARENT, which
                // sends clicks to the windows underneath.
                SetWindowLong(handle, GWL_EXSTYLE, extendedStyle | WS_EX_TRANSPARENT);
            };
        }
    }
}
