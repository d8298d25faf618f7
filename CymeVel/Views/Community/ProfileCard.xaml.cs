/*
 * Shows one community member's profile card: avatar, name, school, location or interest, and a row
 * of badge icons. Setting Profile runs ProfileChanged, which calls OnProfileChanged to refresh the
 * avatar, the text labels and the badges in turn. UpdateBasicInfo also reads CommunityTranslation
 * and UserCardType. Neither has a change handler, so both must be set before Profile for the card
 * to use them. The nested ProfileItem holds the data the card is bound to.
 */
using System;
using System.Collections.Generic;
using CymeVel.BusinessLogic.Models.API.Translation;
using CymeVel.Common;
using CymeVel.Helpers;
using Xamarin.Forms;

namespace CymeVel.Views.Community
{
	[ExcludeFromCoverage]
	public partial class ProfileCard : ContentView
	{
		/// <summary>
		/// Badges beyond this count are summed up by a single "(+n)" label instead of more icons.
		/// </summary>
		const int MAX_BADGES_COUNT = 5;

		public class ProfileItem
		{
			public string AvatarUrl { get; set; }
			public IList<string> Badges { get; set; }
			public string EducationalLevel { get; set; }
			public string FirstName { get; set; }
			public int GraduationYear { get; set; }
			public int Id { get; set; }
			public bool IsConnected { get; set; }
			public string LastName { get; set; }
			public string School { get; set; }
			public string City { get; set; }
			public string State { get; set; }
			public string PrimaryInterest { get; set; }

			public ProfileItem()
			{
				// Starts empty, so a profile with no badges draws no icons instead of failing in
				// UpdateBadges.
				Badges = new List<string>();
			}
		}

		public static readonly BindableProperty ProfileProperty =
			BindableProperty.Create(
				propertyName: "Profile",
				returnType: typeof(ProfileItem),
				declaringType: typeof(ProfileCard),
				defaultBindingMode: BindingMode.TwoWay,
				propertyChanged: ProfileChanged);

		public ProfileItem Profile
		{
			get => (ProfileItem)GetValue(ProfileProperty);
			set => SetValue(ProfileProperty, value);
		}

		protected virtual void OnProfileChanged(ProfileItem oldValue)
		{
			// A card whose list is reloaded is let go with no profile; there is nothing to show.
			if (Profile == null) return;
			UpdateAvatar();
			UpdateBasicInfo();
			UpdateBadges();
		}

		static void ProfileChanged(BindableObject bindableObject, object oldValue, object newValue)
			=> ((ProfileCard)bindableObject).OnProfileChanged((ProfileItem)oldValue);

		public ProfileCard()
		{
			InitializeComponent();
		}

		void UpdateAvatar()
		{
			// A member without an absolute avatar URI shows no picture.
			avatarImage.Source = Uri.TryCreate(Profile.AvatarUrl, UriKind.Absolute, out var avatar) ? ImageSource.FromUri(avatar) : null;
		}

		void UpdateBadges()
		{
			// Old children are cleared first; without this, a reused card would keep the previous
			// member's badges.
			badgesStackLayout.Children.Clear();
			int counter = 0;

			foreach (string badge in Profile.Badges)
			{
				counter++;

				// Example: with 7 badges, the first 5 become icons. On the sixth pass counter is
				// 6, so "(+2)" is added and the loop stops. Exactly 5 badges give no label.
				if (counter > MAX_BADGES_COUNT)
				{
					badgesStackLayout.Children.Add(new Label
					{
						HorizontalTextAlignment = TextAlignment.Center,
						VerticalTextAlignment = TextAlignment.Center,
						TextColor = (Color)Application.Current.Resources["OrangeCustom"],
						Text = $"(+{Profile.Badges.Count - MAX_BADGES_COUNT})",
					});
					break;
				}

				// Each icon is 30 by 30 and scales to fit that box without cropping.
				badgesStackLayout.Children.Add(new FFImageLoading.Forms.CachedImage
				{
					HeightRequest = 30,
					WidthRequest = 30,
					Aspect = Aspect.AspectFit,
					BitmapOptimizations = true,
					Source = ImageSource.FromUri(new Uri(badge))
				});
			}
		}

		void UpdateBasicInfo()
		{
			fullNameLabel.Text = Profile.FirstName + " " + Profile.LastName;
			eduLevelLabel.Text = Profile.EducationalLevel;
			schoolLabel.Text = $"{Profile.School} {Profile.GraduationYear}";
			cityLabel.Text = $"{Profile.City} {Profile.State}";

			// Without a translation, the label keeps whatever text it had before.
			if (CommunityTranslation != null)
			{
				primaryInterestLabel.Text = CommunityTranslation.primaryInterest + " " + Profile.PrimaryInterest;
			}
			// Suggested-friend cards show the primary interest instead of the city. Every other
			// card type shows the city.
			primaryInterestLabel.IsVisible = UserCardType == UserCardType.SuggestedFriend;
			cityLabel.IsVisible = UserCardType != UserCardType.SuggestedFriend;
		}

		/// <summary>
		/// Bindable property - community Translation
		/// </summary>
		public static readonly BindableProperty CommunityTranslationProperty =
			BindableProperty.Create(
				propertyName: "CommunityTranslation",
				returnType: typeof(CommunityTranslation),
				declaringType: typeof(ProfileCard),
				propertyChanged: null);

		public CommunityTranslation CommunityTranslation
		{
			get => (CommunityTranslation)GetValue(CommunityTranslationProperty);
			set => SetValue(CommunityTranslationProperty, value);
		}

		/// <summary>
		/// Bindable Property - Gets or sets User Card Type
		/// </summary>
		public static readonly BindableProperty UserCardTypeProperty =
			BindableProperty.Create(
				propertyName: "UserCardType",
				returnType: typeof(UserCardType),
				declaringType: typeof(ProfileCard),
				propertyChanged: null);

		/// <summary>
		/// Read only when Profile changes, so setting it later does not switch which label is
		/// shown.
		/// </summary>
		public UserCardType UserCardType
		{
			get => (UserCardType)GetValue(UserCardTypeProperty);
			set => SetValue(UserCardTypeProperty, value);
		}
	}
}
