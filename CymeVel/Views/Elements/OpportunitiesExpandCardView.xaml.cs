using System;
using GalaSoft.MvvmLight.Ioc;
using CymeVel.BusinessLogic.Models.API.Opportunities.Output;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    /// <summary>
    /// One scholarship or externship: a header that expands the details, the action button
    /// (handled by OpportunityExpandCardViewModel) and the learn more button, which opens the
    /// learn more page of the opportunity's type.
    /// </summary>
    [ExcludeFromCoverage]
    public partial class OpportunitiesExpandCardView : ContentView
    {
        public static readonly BindableProperty OpportunityElementProperty =
            BindableProperty.Create(nameof(OpportunityElement), typeof(Opportunity), typeof(OpportunitiesExpandCardView), null, propertyChanged: OpportunityElementPropertyChanged);

        public OpportunitiesExpandCardView()
        {
            InitializeComponent();
        }

        public Opportunity OpportunityElement
        {
            get => (Opportunity)GetValue(OpportunityElementProperty);
            set => SetValue(OpportunityElementProperty, value);
        }

        protected virtual void OnOpportunityElementChanged(Opportunity oldValue)
        {
            detailsStack.IsVisible = OpportunityElement?.IsExpanded ?? false;
            learnMoreButton.IsVisible = !(OpportunityElement?.HideLearnMoreButton ?? false);
        }

        private static void OpportunityElementPropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((OpportunitiesExpandCardView)bindableObject).OnOpportunityElementChanged((Opportunity)oldValue);
        }

        private void Header_Tapped(object sender, EventArgs e)
        {
            detailsStack.IsVisible = !detailsStack.IsVisible;
        }

        /// <summary>
        /// OpportunitiesViewModel sets Type to "EXTERNSHIP" or "SCHOLARSHIP"; each has its own learn
        /// more page, which takes the opportunity as its parameter.
        /// </summary>
        private void LearnMore_Clicked(object sender, EventArgs e)
        {
            var page = OpportunityElement.Type == "EXTERNSHIP" ? AppPages.ExternshipLearnMorePage : AppPages.ScholarshipLearnMorePage;
            SimpleIoc.Default.GetInstance<INavigationService>().NavigateTo(page, OpportunityElement);
        }
    }
}
