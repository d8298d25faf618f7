/*
 * Shows a header with a title, an icon and a "see all" area, driven by three two-way bindable
 * properties. Each change callback writes the new value straight into a XAML element: Title,
 * CardIcon or SeeAllGrid.
 */
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class HeaderSeeMoreView : ContentView
    {
        public static readonly BindableProperty SeeAllVisibilityProperty = BindableProperty.Create(nameof(SeeAllVisibility), typeof(bool), typeof(HeaderSeeMoreView), default(bool), BindingMode.TwoWay, propertyChanged: SeeAllVisibilityPropertyChanged);

        public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(nameof(TitleText), typeof(string), typeof(HeaderSeeMoreView), string.Empty, BindingMode.TwoWay, propertyChanged: TitleTextPropertyChanged);

        public static readonly BindableProperty LogoProperty = BindableProperty.Create(nameof(Logo), typeof(string), typeof(HeaderSeeMoreView), string.Empty, BindingMode.TwoWay, propertyChanged: LogoPropertyChanged);

        public HeaderSeeMoreView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These auto-properties do not use GetValue or SetValue, so assigning them in C# does not
        /// change the view; only SetValue or a binding on the matching BindableProperty fields runs
        /// the callbacks.
        /// </summary>
        public bool SeeAllVisibility { get; set; }

        public string TitleText { get; set; }

        public string Logo { get; set; }

        private static void SeeAllVisibilityPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (HeaderSeeMoreView)bindable;

            // The callback does not run for the false default, so SeeAllGrid keeps its XAML
            // visibility until the value becomes true.
            view.SeeAllGrid.IsVisible = (bool)newValue;
        }

        /// <summary>
        /// The null-conditional ToString means a null value clears the title instead of throwing.
        /// </summary>
        private static void TitleTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((HeaderSeeMoreView)bindable).Title.Text = newValue?.ToString();
        }
        
        /// <summary>
        /// The string is turned into an ImageSource by the implicit conversion from string; a null
        /// value clears the icon.
        /// </summary>
        private static void LogoPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((HeaderSeeMoreView)bindable).CardIcon.Source = newValue?.ToString();
        }
    }
}
