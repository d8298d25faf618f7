/*
 * Declares one BindableProperty per card setting, each with a plain CLR wrapper, so callers can
 * bind the texts, icon, logo, action, card height and title-row height. None of the properties has
 * a change callback or validation; the code here stores values and does nothing more with them.
 */
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Views.Main
{
    /// <summary>
    /// One card of the home page: icon, title, subtitle and action text. A tap anywhere on the
    /// card hands Action to MainPageCardViewModel.MainNavigateCommand.
    /// </summary>
    [ExcludeFromCoverage]
    public partial class MainPageCardView : ContentView
    {
        /// <summary>
        /// The string properties default to null, so an unset text or action reads as null.
        /// </summary>
        public static readonly BindableProperty ActionProperty =
            BindableProperty.Create(nameof(Action), typeof(string), typeof(MainPageCardView), null);

        public static readonly BindableProperty ActionTitleTextProperty =
            BindableProperty.Create(nameof(ActionTitleText), typeof(string), typeof(MainPageCardView), null);

        public static readonly BindableProperty IconProperty =
            BindableProperty.Create(nameof(Icon), typeof(string), typeof(MainPageCardView), null);

        public static readonly BindableProperty LogoProperty =
            BindableProperty.Create(nameof(Logo), typeof(string), typeof(MainPageCardView), null);

        public static readonly BindableProperty SubtitleTextProperty =
            BindableProperty.Create(nameof(SubtitleText), typeof(string), typeof(MainPageCardView), null);

        public static readonly BindableProperty TitleTextProperty =
            BindableProperty.Create(nameof(TitleText), typeof(string), typeof(MainPageCardView), null);

        /// <summary>
        /// Create checks the default against the declared type, so -1 is written as a double.
        /// </summary>
        public static readonly BindableProperty HeightCardProperty =
            BindableProperty.Create(nameof(HeightCard), typeof(double), typeof(MainPageCardView), -1d);

        /// <summary>
        /// Height of the title row; the rest of the card goes to the subtitle.
        /// </summary>
        public static readonly BindableProperty TitleGridLengthProperty =
            BindableProperty.Create(nameof(TitleGridLength), typeof(GridLength), typeof(MainPageCardView), GridLength.Auto);

        public MainPageCardView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bindings and XAML set the BindableProperty through SetValue directly, not through these
        /// setters, so any logic added to a wrapper would be skipped for bound values.
        /// </summary>
        public string Action
        {
            get => (string)GetValue(ActionProperty);
            set => SetValue(ActionProperty, value);
        }

        public string ActionTitleText
        {
            get => (string)GetValue(ActionTitleTextProperty);
            set => SetValue(ActionTitleTextProperty, value);
        }

        public string Icon
        {
            get => (string)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public string Logo
        {
            get => (string)GetValue(LogoProperty);
            set => SetValue(LogoProperty, value);
        }

        public string SubtitleText
        {
            get => (string)GetValue(SubtitleTextProperty);
            set => SetValue(SubtitleTextProperty, value);
        }

        public string TitleText
        {
            get => (string)GetValue(TitleTextProperty);
            set => SetValue(TitleTextProperty, value);
        }

        /// <summary>
        /// Reads -1 until a height is set.
        /// </summary>
        public double HeightCard
        {
            get => (double)GetValue(HeightCardProperty);
            set => SetValue(HeightCardProperty, value);
        }

        /// <summary>
        /// With the default Auto the row sizes to its content; a star or absolute length fixes its
        /// height whatever the title's length.
        /// </summary>
        public GridLength TitleGridLength
        {
            get => (GridLength)GetValue(TitleGridLengthProperty);
            set => SetValue(TitleGridLengthProperty, value);
        }
    }
}
