/*
 * Hosts the card grid and a game clock. StartGame deals a fresh game into PexesoGrid, restarts the
 * clock and listens for completion. The tick handler refreshes the elapsed-time text, and
 * completion stops the clock and shows the final time. The button restarts the game the same way.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace RadGridViewPexeso {
    public partial class MainPage : UserControl {
        DispatcherTimer timer = new DispatcherTimer();
        DateTime startTime;

        public MainPage() {
            InitializeComponent();

            StartGame();

            this.timer.Tick += new EventHandler(timer_Tick);
        }

        void timer_Tick(object sender, EventArgs e) {
            TimeSpan elapsed = DateTime.Now.Subtract(this.startTime);
            // Whole minutes and two-digit seconds: 65 s shows "1:05", 3,665 s shows "61:05".
            this.elapsedTime.Text = (int)elapsed.TotalMinutes + ":" + elapsed.Seconds.ToString("00");
        }

        private void StartGame() {
            var pexeso = new Pexeso();
            this.PexesoGrid.ItemsSource = pexeso.DealCards();

            this.startTime = DateTime.Now;
            // At half a second, the shown seconds lag the real time by at most about 0.5 s.
            this.timer.Interval = TimeSpan.FromSeconds(0.5);
            this.timer.Start();

            pexeso.GameCompleted += new EventHandler(pexeso_GameCompleted);
        }

        void pexeso_GameCompleted(object sender, EventArgs e) {
            this.timer.Stop();
            // This reports the text as last drawn by timer_Tick, not a freshly computed time.
            MessageBox.Show("Your time: " + this.elapsedTime.Text);
        }

        private void RadButton_Click(object sender, RoutedEventArgs e) {
            StartGame();
        }
    }
}
