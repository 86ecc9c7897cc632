/*
 * Checks the keyboard modifier keys every 100 ms and stores the held ones as a code string of the
 * letters S, C, A and W. Bindings read this through Status, as a label, and through StatusColor,
 * as a translucent brush. A second timer flips the brush between red and blue once a second while
 * any modifier is held. Both are DispatcherTimers, so their ticks and change notifications run on
 * the dispatcher thread that created this object.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace HeartyStatusViewer
{
    class MainData : INotifyPropertyChanged
    {
        DispatcherTimer dispatcherTimer;
        DispatcherTimer BlinkTimer;
        /// <summary>
        /// An empty string means no modifier is held; letters always appear in the S, C, A, W order
        /// built by the tick.
        /// </summary>
        string StatusFlag = "";
        bool BlinkFlag;
        public int ScreenWidth {
            get {return (int)SystemParameters.PrimaryScreenWidth;}
        }
        public MainData()
        {
            dispatcherTimer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal);
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            dispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);
            dispatcherTimer.Start();

            BlinkTimer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal);
            BlinkTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
            BlinkTimer.Tick += new EventHandler(BlinkTimer_Tick);
            BlinkTimer.Start();
        }
        private void BlinkTimer_Tick(object sender, EventArgs e)
        {
            // Blinking pauses while no key is held, and BlinkFlag keeps its last value, so the
            // next press starts from whichever color it stopped on.
            if(StatusFlag != "")
            {
                BlinkFlag = !BlinkFlag;
                OnPropertyChanged("StatusColor");
            }
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            string statusFlag = "";
            // For example, Shift and Alt held together give "SA".
            if ((Keyboard.Modifiers & ModifierKeys.Shift) > 0) { statusFlag+="S"; }
            if ((Keyboard.Modifiers & ModifierKeys.Control) > 0) { statusFlag+="C"; }
            if ((Keyboard.Modifiers & ModifierKeys.Alt) > 0) { statusFlag+="A"; }
            if ((Keyboard.Modifiers & ModifierKeys.Windows) > 0) { statusFlag+="W"; }
            // The property is set only on a change, so notifications do not fire every 100 ms.
            if (StatusFlag != statusFlag) { Status = statusFlag; }
        }

        private string GetStatusString()
        {
            string str = "";
            if (StatusFlag.IndexOf('S') != -1) { str = "Shift "; }
            if (StatusFlag.IndexOf('C') != -1) { str += "Ctrl "; }
            if (StatusFlag.IndexOf('A') != -1) { str += "Alt "; }
            if (StatusFlag.IndexOf('W') != -1) { str += "Win "; }
            if(str.Length > 0)
            {
                // Drops the trailing space, for example "SA" gives "Shift Alt " and then "Shift
                // Alt".
                str = str.Substring(0, str.Length - 1);
            }
            return str;
        }
        public string Status
        {
            get { return GetStatusString(); }
            // The setter takes the letter code, while the getter returns the readable label.
            set
            {
                StatusFlag = value;
                OnPropertyChanged("Status");
                OnPropertyChanged("StatusColor");
            }
        }
        public Brush StatusColor
        {
            get {
                // Alpha 0 is fully transparent; alpha 50 of 255 gives only a faint tint.
                if(StatusFlag == "") {return  new SolidColorBrush(Color.FromArgb(0, 0, 0, 0)); }
                if (BlinkFlag)
                {
                    return new SolidColorBrush(Color.FromArgb(50, 0x00, 0x00, 0xFF));
                }
                return new SolidColorBrush(Color.FromArgb(50, 0xFF, 0x00, 0x00));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
