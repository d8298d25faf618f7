using System;

using Xamarin.Forms;

using CymeVel.BusinessLogic.Models.API.Community.Output;
using CymeVel.BusinessLogic.Models.API.Translation;
using CymeVel.Common;

namespace CymeVel.Views.Chat
{
    [ExcludeFromCoverage]
    public partial class UserSearchListItem : ContentView
    {
        /// <summary>
        /// As with the conversation row, a redraw happens only when a different User is assigned.
        /// </summary>
        public static readonly BindableProperty ItemProperty =
            BindableProperty.Create
            (
                propertyName: nameof(Item),
                returnType: typeof(User),
                declaringType: typeof(UserSearchListItem),
                defaultValue: default(User),
                defaultBindingMode: BindingMode.TwoWay,
                validateValue: null,
                propertyChanged: ItemPropertyChanged,
                propertyChanging: null,
                coerceValue: null,
                defaultValueCreator: null
            );

        public static readonly BindableProperty CommunityTranslationProperty =
            BindableProperty.Create(
                propertyName: nameof(CommunityTranslation),
                returnType: typeof(CommunityTranslation),
                declaringType: typeof(UserSearchListItem),
                defaultValue: default(CommunityTranslation),
                defaultValueCreator: null,
                defaultBindingMode: BindingMode.OneWay);
        
        private readonly Color orangeCustomAlpha10Color = Color.FromHex("#ff6400").MultiplyAlpha(0.1);
        private readonly Color whiteColor = Color.White;

        public UserSearchListItem()
        {
            InitializeComponent();
        }

        private void UpdateAvatar()
        {
            // A user without an absolute avatar URI shows no picture.
            avatarImage.Source = Uri.TryCreate(Item.AvatarUrl, UriKind.Absolute, out var avatar) ? ImageSource.FromUri(avatar) : null;
        }

        private void UpdateBasicInfo()
        {
            fullNameLabel.Text = $"{Item.FirstName} {Item.LastName}";
            eduLevelLabel.Text = Item.EducationalLevel;
            // Parts are joined by a single space, so a missing graduation leaves a trailing space.
            schoolLabel.Text = $"{Item.School} {Item.Graduation}";
            cityLabel.Text = $"{Item.City} {Item.State}";
            // The chat icon shows only for users already connected.
            chatIcon.IsVisible = Item.IsConnected;
        }

        #region Properties
        public User Item
        {
            get => (User) GetValue(ItemProperty);
            set => SetValue(ItemProperty, value);
        }

        protected virtual void OnItemChanged(User oldValue)
        {
            // A row whose list is reloaded is let go with no user; there is nothing to show.
            if (Item == null) return;
            UpdateAvatar();
            UpdateBasicInfo();
        }

        private static void ItemPropertyChanged(BindableObject bindableObject,
                                                object oldValue,
                                                object newValue)
        {
            // The callback is attached only to this type's ItemProperty, so the cast holds.
            var control = (UserSearchListItem) bindableObject;
            control.OnItemChanged((User) oldValue);
        }
        
        public CommunityTranslation CommunityTranslation
        {
            get => (CommunityTranslation) GetValue(CommunityTranslationProperty);
            set => SetValue(CommunityTranslationProperty, value);
        }
        #endregion
    }
}
