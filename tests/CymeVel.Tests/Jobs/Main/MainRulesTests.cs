/*
 * Tests the app's pure rules without starting the phone host: the bottom-menu tab each page
 * belongs to, ordinal day suffixes, English date texts under a German culture, hex colours with
 * their fallbacks, and the sizes the converters take from the screen. The tests that change the
 * current culture or the static screen size restore them in finally blocks.
 */
using System;
using CymeVel.Converters;
using CymeVel.Helpers;
using Xamarin.Forms;
using Xunit;

namespace CymeVel.Tests.Jobs.Main
{
    /// <summary>
    /// The rules under the main page and the menus: the tab each page belongs to, the dates, the
    /// course colours and the sizes taken from the screen.
    /// </summary>
    public class MainRulesTests
    {
        [Theory]
        [InlineData(AppPages.ChatUserSearchPage, BottomMenuTab.Community)]
        [InlineData(AppPages.MyCoursesFavouritesPage, BottomMenuTab.Courses)]
        [InlineData(AppPages.WhoWeAreContributorPage, BottomMenuTab.Home)]
        [InlineData(AppPages.WinnersExternshipPage, BottomMenuTab.Opportunities)]
        [InlineData(AppPages.PodcastDetailsPage, BottomMenuTab.ScrubChat)]
        public void BottomMenuTabHelper_PutsEachPageUnderItsTab(AppPages page, BottomMenuTab tab)
        {
            // Pages whose names do not mention their tab still map to one, such as the chat user
            // search under Community.
            Assert.Equal(tab, BottomMenuTabHelper.ConvertEnum(page));
        }

        [Theory]
        [InlineData(1, "st")]
        [InlineData(2, "nd")]
        [InlineData(3, "rd")]
        [InlineData(11, "th")]
        public void DateFormatter_GivesTheDaysOrdinalSuffix(int day, string suffix)
        {
            // Day 11 ends in 1 but takes th, so the teens rule is checked along with the first
            // three days.
            Assert.Equal(suffix, new DateTime(2027, 1, day).Friendly());
        }

        [Fact]
        public void DateConverter_WritesEnglishMonthsWhateverTheCulture()
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // A German culture is set to show that month names stay English; finally restores the
            // previous culture even when an assertion fails.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var date = new DateTime(2024, 3, 3);
                Assert.Equal("March 2024", DateConverter.GetDateTimeShortFormat(date));
                Assert.Equal("Mar 03rd 2024", DateConverter.GetDateTimeShortFormatWithDay(date));
                Assert.Equal("Mar 22nd", DateConverter.GetDateTimeShortFormatFriendly(new DateTime(2024, 3, 22)));
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        [Theory]
        [InlineData("#e07b39", null, "#e07b39")]
        [InlineData(null, null, "#3f7dc8")]
        [InlineData("", "#112233", "#112233")]
        public void ColorHelper_ReadsTheHexOrFallsBack(string hex, string fallback, string expected)
        {
            // A null fallback is passed as a null Color?, so the row with neither value checks the
            // helper's own default colour.
            var color = ColorHelper.FromHex(hex, fallback == null ? (Color?)null : Color.FromHex(fallback));

            Assert.Equal(Color.FromHex(expected), color);
        }

        [Fact]
        public void CardAndBarConverters_TakeTheirShareOfTheScreen()
        {
            int width = App.ScreenWidth, height = App.ScreenHeight;
            App.ScreenWidth = 375;
            App.ScreenHeight = 800;
            try
            {
                // With a 375 by 800 screen the card should be 225, three fifths of the width, and
                // the bar 64, eight hundredths of the height, within three decimal places.
                Assert.Equal(225, (float)new CardWidthConverter().Convert(null, typeof(double), null, null), 3);
                Assert.Equal(64, (float)new BottomNavigationBarConverter().Convert(null, typeof(double), null, null), 3);
            }
            finally
            {
                // The screen size is static, so restoring it keeps other tests from seeing these
                // values.
                App.ScreenWidth = width;
                App.ScreenHeight = height;
            }
        }
    }
}
