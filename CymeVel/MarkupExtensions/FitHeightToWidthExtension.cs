/*
 * XAML markup extension that returns a height keeping an AspectHeight to AspectWidth ratio across
 * the screen width minus Margin, scaled by Multiplier, which starts at 1.
 */
using System;
using CymeVel.Common;
using Xamarin.Forms.Xaml;

namespace CymeVel.MarkupExtensions
{
    [ExcludeFromCoverage]
    public class FitHeightToWidthExtension : IMarkupExtension
    {
        public FitHeightToWidthExtension()
        {
            Multiplier = 1.0;
        }

        public double AspectHeight { get; set; }
        public double AspectWidth { get; set; }
        public double Multiplier { get; set; }
        public double Margin { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // With 9 and 16 as the aspect values, a screen width of 400 and a margin of 16, the
            // result is 9/16 × 384 = 216. An AspectWidth of 0 gives infinity or NaN, not an
            // exception.
            var result = (AspectHeight / AspectWidth) * (App.ScreenWidth - Margin) * Multiplier;
            return result;
        }
    }
}
