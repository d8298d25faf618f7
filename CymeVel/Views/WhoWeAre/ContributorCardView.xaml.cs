/*
 * Card showing a contributor's avatar, certification and full name. It has a bindable
 * `Contributor` property whose change callback redraws all three parts each time a different
 * `Presenter` is set.
 */
using System;
using CymeVel.BusinessLogic.Models.API.ApplicationInfo.Output;
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Views.WhoWeAre
{
    [ExcludeFromCoverage]
    public partial class ContributorCardView : ContentView
    {
        public ContributorCardView()
        {
            InitializeComponent();
        }

        void UpdateAvatar()
        {
            // Requires `Contributor` and its `AvatarUrl` to be non-null. `new Uri` throws on a
            // null or relative URL.
            avatarImage.Source = ImageSource.FromUri(new Uri(Contributor.AvatarUrl));
        }

        void UpdateBasicInfo()
        {
            // A null or empty certification empties the label; otherwise surrounding whitespace is
            // trimmed.
            if (string.IsNullOrEmpty(Contributor.Certification))
            {
                basicInfoLabel.Text = string.Empty;
                return;
            }

            basicInfoLabel.Text = Contributor.Certification.Trim();
        }

        void UpdateName()
        {
            // A null name part is formatted as empty text, so a missing last name leaves a
            // trailing space.
            nameLabel.Text = $"{Contributor.FirstName} {Contributor.LastName}";
        }

        /// <summary>
        /// Defaults to null and binds two-way by default. `ContributorChanged` runs only when the
        /// stored value actually changes, so setting the same `Presenter` again does not redraw.
        /// </summary>
        public static readonly BindableProperty ContributorProperty = BindableProperty.Create(nameof(Contributor), typeof(Presenter), typeof(ContributorCardView), default(Presenter),
                                                              BindingMode.TwoWay, null, ContributorChanged);

        public Presenter Contributor
        {
            get { return (Presenter)GetValue(ContributorProperty); }
            set { SetValue(ContributorProperty, value); }
        }

        protected virtual void OnContributorChanged(Presenter oldValue)
        {
            UpdateAvatar();
            UpdateBasicInfo();
            UpdateName();
        }

        /// <summary>
        /// Casts the sender back to the card and passes on the old value; the handlers read the new
        /// value through the `Contributor` getter.
        /// </summary>
        private static void ContributorChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((ContributorCardView)bindableObject).OnContributorChanged((Presenter)oldValue);
        }
    }
}
