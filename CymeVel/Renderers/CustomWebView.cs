using Xamarin.Forms;

namespace CymeVel.Renderers
{
    /// <summary>
    /// A WebView opened at the address in Url; the form page sets it to the scholarship form.
    /// </summary>
    public class CustomWebView : WebView
    {
        public static readonly BindableProperty UrlProperty =
            BindableProperty.Create(nameof(Url), typeof(string), typeof(CustomWebView), null,
                propertyChanged: (bindable, oldValue, newValue) => ((CustomWebView)bindable).Source = (string)newValue);

        public string Url
        {
            get => (string)GetValue(UrlProperty);
            set => SetValue(UrlProperty, value);
        }
    }
}
