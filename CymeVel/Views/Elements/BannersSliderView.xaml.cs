/*
 * Auto-advancing banner carousel with a row of indicator buttons, one per banner.
 * OnItemsSourceChanged hands the banners to CarouselView and builds the buttons. Each button's
 * grid column is its banner's index, and that shared index links clicks, highlighting and carousel
 * position. A SystemTimer calls ShiftBanner every Interval seconds to step the position, wrapping
 * at the end. Every position change recolours the buttons, clears each banner's animation and
 * starts the current banner's one. A banner's action button is forwarded to the bindable Command.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class BannersSliderView : ContentView
    {
        /// <summary>
        /// Interval is in seconds. Its default of 10 matches the constructor's timer, because the
        /// changed callback does not run for the default value.
        /// </summary>
        public static readonly BindableProperty IntervalProperty =
            BindableProperty.Create("Interval", typeof(int), typeof(BannersSliderView), 10, propertyChanged: IntervalPropertyChanged);

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create("Command", typeof(ICommand), typeof(BannersSliderView), null, propertyChanged: CommandPropertyChanged);

        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create("ItemsSource", typeof(IEnumerable<BannerView.BannerElement>), typeof(BannersSliderView), null, propertyChanged: ItemsSourcePropertyChanged);

        /// <summary>
        /// Shared by the constructor, ShiftBanner, OnIntervalChanged and
        /// CarouselView_PositionChanged, which stop and start it.
        /// </summary>
        private Common.SystemTimer timer;

        public BannersSliderView()
        {
            InitializeComponent();

            // Started at construction, before any banners exist; ShiftBanner returns early until
            // CarouselView has an ItemsSource.
            timer = new Common.SystemTimer(TimeSpan.FromSeconds(10), ShiftBanner);
            timer.Start();
        }

        /// <summary>
        /// Passes the banner's action string to Command, and only when a command is set and reports
        /// that it can execute that string.
        /// </summary>
        private void BannerView_ActionButtonClicked(object sender, string action)
        {
            if (Command == null)
            {
                return;
            }

            if (Command.CanExecute(action))
            {
                Command.Execute(action);
            }
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // The button's grid column equals its banner's index, so clicking the third button
            // sets Position to 2.
            CarouselView.Position = Grid.GetColumn((Button)sender);
        }

        private void CarouselView_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            // Position can change before banners are assigned; the early return means the
            // highlighting and animation steps below only run once banners exist.
            if (CarouselView.ItemsSource == null)
            {
                return;
            }

            // The timer is stopped while buttons are recoloured and animations reset. It is
            // started again before the newly selected banner's animation is invoked.
            timer.Stop();

            foreach (var button in ButtonsGrid.Children.OfType<Button>())
            {
                // Exactly one button, the one whose column equals Position, gets the highlight
                // colour. The rest get the grey resource.
                if (CarouselView.Position == Grid.GetColumn(button))
                {
                    button.BackgroundColor = (Color)Application.Current.Resources["OrangeCustom"];
                }
                else
                {
                    button.BackgroundColor = (Color)Application.Current.Resources["SliderGrey"];
                }
            }

            foreach (var banner in ItemsSource)
            {
                // Every banner's animation is cleared, not only the previous one, so none is left
                // mid-animation when the selected one starts.
                banner.ClearAnimation?.Invoke();
            }

            timer.Start();

            if (CarouselView.CurrentItem is BannerView.BannerElement selectedBanner)
            {
                selectedBanner.Animate?.Invoke();
            }
        }

        private void ShiftBanner()
        {
            // The timer can fire before any banners are set; there is nothing to shift then.
            if (CarouselView.ItemsSource == null)
            {
                return;
            }

            // Counts only BannerElement items in the carousel source; this count sets where
            // wrapping happens.
            var count = ((IEnumerable)CarouselView.ItemsSource).OfType<BannerView.BannerElement>().Count();

            // Wraps to the first banner after the last: with 3 banners, position 2 becomes 0,
            // while position 1 becomes 2.
            if (CarouselView.Position == (count - 1))
            {
                CarouselView.Position = 0;
            }
            else
            {
                CarouselView.Position += 1;
            }
        }

        public int Interval
        {
            get => (int)GetValue(IntervalProperty);
            set => SetValue(IntervalProperty, value);
        }

        /// <summary>
        /// Applies a new Interval by stopping the timer, setting its period in seconds, and
        /// starting it again.
        /// </summary>
        protected virtual void OnIntervalChanged(int oldValue)
        {
            timer.Stop();
            timer.Interval = TimeSpan.FromSeconds(Interval);
            timer.Start();
        }

        /// <summary>
        /// Called when Interval property changes
        /// </summary>
        /// <param name="bindableObject">Bindable object (BannersSliderView).</param>
        /// <param name="oldValue">Previous value.</param>
        /// <param name="newValue">New value.</param>
        private static void IntervalPropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            var control = (BannersSliderView)bindableObject;
            control.OnIntervalChanged((int)oldValue);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Left empty; Command is read directly when a banner action fires, so nothing needs to
        /// happen on change.
        /// </summary>
        protected virtual void OnCommandChanged(ICommand oldValue)
        {
        }

        /// <summary>
        /// Called when Command property changes
        /// </summary>
        /// <param name="bindableObject">Bindable object (BannersSliderView).</param>
        /// <param name="oldValue">Previous value.</param>
        /// <param name="newValue">New value.</param>
        private static void CommandPropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            var control = (BannersSliderView)bindableObject;
            control.OnCommandChanged((ICommand)oldValue);
        }

        public IEnumerable<BannerView.BannerElement> ItemsSource
        {
            get => (IEnumerable<BannerView.BannerElement>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        protected virtual void OnItemsSourceChanged(IEnumerable<BannerView.BannerElement> oldValue)
        {
            // The carousel gets the same collection, so CarouselView's positions line up with the
            // button columns built below.
            CarouselView.ItemsSource = ItemsSource;

            ButtonsGrid.ColumnDefinitions.Clear();
            ButtonsGrid.Children.Clear();

            foreach (var button in ButtonsGrid.Children.OfType<Button>())
            {
                button.Clicked -= Button_Clicked;
            }

            // Column index given to each new button; it increases by one per banner, so the N-th
            // banner's button sits in column N-1.
            int column = 0;

            foreach (var item in ItemsSource)
            {
                // One star-width column per banner spreads the buttons evenly across the grid.
                ButtonsGrid.ColumnDefinitions.Add(
                                     new ColumnDefinition { Width = GridLength.Star });

                var button = new Button
                {
                    HeightRequest = 15,
                    WidthRequest = 40,
                    CornerRadius = 4,
                    Margin = new Thickness(10, 0),
                    BackgroundColor = column == 0 ? (Color)Application.Current.Resources["OrangeCustom"] : (Color)Application.Current.Resources["SliderGrey"]
                };

                button.Clicked += Button_Clicked;

                ButtonsGrid.Children.Add(button);

                Grid.SetColumn(button, column++);
            }
        }

        /// <summary>
        /// Called when Items Source property changes
        /// </summary>
        /// <param name="bindableObject">Bindable object (BannersSliderView).</param>
        /// <param name="oldValue">Previous value.</param>
        /// <param name="newValue">New value.</param>
        private static void ItemsSourcePropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            var control = (BannersSliderView)bindableObject;
            control.OnItemsSourceChanged((IEnumerable<BannerView.BannerElement>)oldValue);
        }
    }
}
