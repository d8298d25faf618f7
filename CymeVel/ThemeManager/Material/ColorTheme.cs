using Xamarin.Forms;

// XAML names ColorTheme.Mappings without a prefix, so this namespace joins the default one.
[assembly: XmlnsDefinition("http://xamarin.com/schemas/2014/forms", "CymeVel.ThemeManager.Material")]

namespace CymeVel.ThemeManager.Material
{
    /// <summary>
    /// Attaches to a view the theme colors it should take.
    /// </summary>
    public static class ColorTheme
    {
        public static readonly BindableProperty MappingsProperty =
            BindableProperty.CreateAttached("Mappings", typeof(ThemeColor), typeof(ColorTheme), null);

        public static ThemeColor GetMappings(BindableObject view)
        {
            return (ThemeColor)view.GetValue(MappingsProperty);
        }

        public static void SetMappings(BindableObject view, ThemeColor value)
        {
            view.SetValue(MappingsProperty, value);
        }
    }
}
