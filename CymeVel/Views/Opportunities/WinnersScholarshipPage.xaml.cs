/*
 * Drives the scholarship winners list with a year picker that feeds a school picker. Years come
 * from the view model after any type parameter is passed on. Choosing a year fetches that year's
 * schools, and once both pickers hold a selection the winners for that pair are loaded. Picker
 * updates run on the main thread because they follow awaited calls, and each one selects index 0
 * to start the next step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CymeVel.BusinessLogic.Models.API.Opportunities.Output;
using CymeVel.Common;
using CymeVel.ViewModel;

namespace CymeVel.Views.Opportunities
{
    [ExcludeFromCoverage]
    public partial class WinnersScholarshipPage
    {

        public WinnersScholarshipPage()
        {
            InitializeComponent();
            LoadYears();
        }

        public WinnersScholarshipPage(string type)
        {
            InitializeComponent();
            ViewModelLocator.WinnersScholarship.OnParameterArrived(type);
            LoadYears();
        }

        private async void LoadYears()
        {
            try
            {
                var years = await ViewModelLocator.WinnersScholarship.LoadYears();

                Device.BeginInvokeOnMainThread(() =>
                {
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
                // Returns while either picker is unfilled or unselected, for example when a year
                // change fires before its schools have arrived.
                if (YearsPicker.ItemsSource == null || SchoolPicker.ItemsSource == null || YearsPicker.SelectedItem == null || SchoolPicker.SelectedItem == null) return;
                ViewModelLocator.WinnersScholarship.LoadWinners(int.Parse(YearsPicker.SelectedItem.ToString()), SchoolPicker.SelectedItem.ToString());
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
                    var schools = await ViewModelLocator.WinnersScholarship.LoadSchools(int.Parse(YearsPicker.SelectedItem.ToString()));
                    // Only school names go into the picker, so LoadWinners later receives the name
                    // text rather than a school object.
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
