/*
 * Builds the main window and binds it to a MainData instance, so its controls follow the
 * modifier-key status. It wires ExitFunc's Click to close the window and disposes MyNotifyIcon
 * while closing. It also starts a timer that ticks every 30 seconds.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Threading;
using System.ComponentModel;

namespace HeartyStatusViewer
{
    public partial class MainWindow : Window
    {
        private DispatcherTimer dispatcherTimer;
        MainData mMainData;
        public MainWindow()
        {
            InitializeComponent();

            mMainData = new MainData();
            // With MainData as the DataContext, bound controls update on its PropertyChanged
            // events.
            DataContext = mMainData;

            ExitFunc.Click += (sender,e) =>{ TerminateApplication(); };
            dispatcherTimer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal);
            dispatcherTimer.Interval = new TimeSpan(0, 0, 30);
            dispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);
            dispatcherTimer.Start();
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            return;
        }

        private void TerminateApplication()
        {
            this.Close();
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            // MyNotifyIcon is disposed before the base closing logic runs.
            MyNotifyIcon.Dispose();
            base.OnClosing(e);
        }
    }
}
