/*
 * Shows one Card and animates turning it over. A click disables further clicks and registers the
 * flip with the game. The card then shrinks horizontally to zero width, swaps its image and logo
 * faces, and grows back. A one-second timer then turns the card face down again, unless the flip
 * completed a pair, and re-enables clicks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace RadGridViewPexeso {
    public partial class CardPresenter : UserControl {
        /// <summary>
        /// Both values are in seconds: flipDuration is each half of the turn, and previewDuration
        /// is how long a face-up card stays up.
        /// </summary>
        private double flipDuration = 0.1, previewDuration = 1.0;

        /// <summary>
        /// Faces to show once the card is edge-on mid-flip. Flip and FlipBack set these before
        /// animating, and sbOut_Completed applies them.
        /// </summary>
        private Visibility imageVisibility = Visibility.Visible;
        private Visibility logoVisibility = Visibility.Collapsed;

        /// <summary>
        /// Works as a one-shot timer, because timer_Tick stops it on the first tick.
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer();

        public static readonly DependencyProperty CardProperty = DependencyProperty.Register(
            "Card", typeof(Card), typeof(CardPresenter),
            new PropertyMetadata(CardChanged)
        );

        public static readonly DependencyProperty ImageURLProperty = DependencyProperty.Register(
            "ImageURL", typeof(string), typeof(CardPresenter), null
        );

        public CardPresenter() {
            InitializeComponent();
            this.MouseLeftButtonDown += new MouseButtonEventHandler(CardPresenter_MouseLeftButtonDown);

            this.timer.Tick += new EventHandler(timer_Tick);
            this.timer.Interval = TimeSpan.FromSeconds(this.previewDuration);
        }

        public Card Card {
            get { return (Card)GetValue(CardProperty); }
            set { SetValue(CardProperty, value); }
        }

        /// <summary>
        /// Copies the new card's image name into ImageURL and binds the image's Source to that
        /// property on this control.
        /// </summary>
        private static void CardChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            CardPresenter cardPresenter = (CardPresenter)sender;
            cardPresenter.ImageURL = ((Card)args.NewValue).ImageURL;
            cardPresenter.image.SetBinding(Image.SourceProperty, new Binding("ImageURL") { Source = cardPresenter });
        }

        public string ImageURL {
            get { return (string)GetValue(ImageURLProperty); }
            set { SetValue(ImageURLProperty, value); }
        }

        private void CardPresenter_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // The handler is removed so that clicks during the animation and the preview are
            // ignored until FlipBack adds it back.
            this.MouseLeftButtonDown -= new MouseButtonEventHandler(CardPresenter_MouseLeftButtonDown);
            Flip();
        }

        #region private methods
        private void Flip() {
            // Guessed cards stay face up and ignore clicks.
            if (this.Card.IsGuessed) return;

            // If the matching card is already face up, Card.Flip marks both as guessed, so
            // timer_Tick later leaves this card showing.
            this.Card.Flip();

            this.imageVisibility = Visibility.Visible;
            this.logoVisibility = Visibility.Collapsed;

            AnimateFlip();

            this.timer.Start();
        }

        void timer_Tick(object sender, EventArgs e) {
            // The timer is stopped first, so each Flip produces exactly one tick.
            this.timer.Stop();
            if (!this.Card.IsGuessed)
                FlipBack();
        }

        private void FlipBack() {
            if (this.Card.IsGuessed)
                return;

            this.imageVisibility = Visibility.Collapsed;
            this.logoVisibility = Visibility.Visible;

            // Removing the card from the game's face-up list means a later flip can no longer
            // match against it.
            this.Card.UnFlip();
            AnimateFlip();

            this.MouseLeftButtonDown += new MouseButtonEventHandler(CardPresenter_MouseLeftButtonDown);
        }

        private void AnimateFlip() {
            // The first half narrows ScaleX to 0, leaving the card edge-on. sbOut_Completed then
            // runs the second half.
            Storyboard sbOut = GetFlipStoryBoard(TimeSpan.Zero, 0);
            sbOut.Begin();
            sbOut.Completed += new EventHandler(sbOut_Completed);
        }

        /// <summary>
        /// The faces are swapped while the card is edge-on and invisible, and then it widens back
        /// to full width.
        /// </summary>
        private void sbOut_Completed(object sender, EventArgs e) {
            Storyboard sbIn = GetFlipStoryBoard(TimeSpan.Zero, 1);
            this.image.Visibility = this.imageVisibility;
            this.logo.Visibility = this.logoVisibility;
            sbIn.Begin();
        }

        /// <summary>
        /// Builds a storyboard that animates ScaleTransform.ScaleX from its current value to `to`
        /// over flipDuration. Both callers pass a zero begin time.
        /// </summary>
        private Storyboard GetFlipStoryBoard(TimeSpan beginTime, double to) {
            var doubleAnimation = new DoubleAnimation();
            // Centering the scale on the border means the card narrows toward its middle: a 120 px
            // wide border gives CenterX 60.
            ScaleTransform.CenterX = this.CardBorder.ActualWidth / 2.0;
            doubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(flipDuration));

            var stb = new Storyboard();
            stb.Children.Add(doubleAnimation);

            Storyboard.SetTarget(doubleAnimation, this.ScaleTransform);
            Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("ScaleX"));
            doubleAnimation.To = to;
            stb.BeginTime = beginTime;
            return stb;
        }
        #endregion
    }
}
