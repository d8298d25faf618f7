/*
 * Lists externship winners through two dependent pickers. Years load first, each chosen year loads
 * its schools, and a chosen year and school load the winners in the view model. The optional type
 * string reaches the view model before years are requested. Each load awaits the view model, then
 * sets picker items on the main thread and selects the first entry so the next step in the chain
 * can run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CymeVel.BusinessLogic.Models.API.Opportunities.Output;
using CymeVel.Common;
using CymeVel.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Opportunities
{
    [ExcludeFromCoverage]
    public partial class WinnersExternshipPage
    {
        public WinnersExternshipPage()
        {
            InitializeComponent();
            LoadYears();
        }

        public WinnersExternshipPage(string type)
        {
            InitializeComponent();
            ViewModelLocator.WinnersExternship.OnParameterArrived(type);
            LoadYears();
        }

        private async void LoadYears()
        {
            try
            {
                var years = await ViewModelLocator.WinnersExternship.LoadYears();

                Device.BeginInvokeOnMainThread(() =>
                {
                    // Setting SelectedIndex to 0 picks the first year. With an empty list the
                    // picker coerces the index to -1 and SelectedItem stays null, which the
                    // handlers' null checks treat as nothing to load.
                    YearsPicker.ItemsSource = years.ToList<int>();
                    YearsPicker.SelectedIndex = 0;
                });
            }
            catch (Exception)
            {
            }
        }

        private void SchoolPicker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (YearsPicker.ItemsSource == null || SchoolPicker.ItemsSource == null || YearsPicker.SelectedItem == null || SchoolPicker.SelectedItem == null) return;

                // The picker holds ints, so the year round-trips through ToString and int.Parse;
                // for example, 2021 becomes "2021" and then 2021 again.
                ViewModelLocator.WinnersExternship.LoadWinners(int.Parse(YearsPicker.SelectedItem.ToString()), SchoolPicker.SelectedItem.ToString());
            }
            catch (Exception)
            {
            }
        }

        private async void YearsPicker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (YearsPicker.SelectedItem != null)
                {
                    var schools = await ViewModelLocator.WinnersExternship.LoadSchools(int.Parse(YearsPicker.SelectedItem.ToString()));
                    var schoolNames = schools.Select(school => school.Name).ToList();

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SchoolPicker.ItemsSource = schoolNames;
                        SchoolPicker.SelectedIndex = 0;
                    });
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
