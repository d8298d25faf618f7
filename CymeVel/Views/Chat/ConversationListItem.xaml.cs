using System;

using Xamarin.Forms;

using CymeVel.BusinessLogic.Models.API.Chat.Output;
using CymeVel.BusinessLogic.Models.API.Translation;
using CymeVel.Common;

namespace CymeVel.Views.Chat
{
    [ExcludeFromCoverage]
    public partial class ConversationListItem : ContentView
    {
        /// <summary>
        /// Xamarin.Forms calls ItemPropertyChanged only when the new value differs from the old
        /// one, so reassigning the same conversation does not redraw the row.
        /// </summary>
        public static readonly BindableProperty ItemProperty =
            BindableProperty.Create
            (
                propertyName: nameof(Item),
                returnType: typeof(ApiChatConversationResponse),
                declaringType: typeof(ConversationListItem),
                defaultValue: default(ApiChatConversationResponse),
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
                declaringType: typeof(ConversationListItem),
                defaultValue: default(CommunityTranslation),
                defaultValueCreator: null,
                defaultBindingMode: BindingMode.OneWay);
        
        /// <summary>
        /// Alpha 1.0 × 0.1 gives 0.1, a faint orange tint that marks unread conversations.
        /// </summary>
        private readonly Color orangeCustomAlpha10Color = Color.FromHex("#ff6400").MultiplyAlpha(0.1);
        /// <summary>
        /// Read once per row when the row is constructed. The "GreyLightCustom" resource must
        /// already exist in the application resources.
        /// </summary>
        private readonly Color greyColor = (Color) Application.Current.Resources["GreyLightCustom"];

        public ConversationListItem()
        {
            InitializeComponent();
        }
        

        private void UpdateAvatar()
        {
            // A member without an absolute avatar URI shows no picture.
            avatarImage.Source = Uri.TryCreate(Item.Avatar, UriKind.Absolute, out var avatar) ? ImageSource.FromUri(avatar) : null;
        }

        private void UpdateBasicInfo()
        {
            fullNameLabel.Text = Item.Name;
            // A null sender or message interpolates as empty text, leaving just ": ".
            lastMessage.Text = $"{Item.LastMessageUserName}: {Item.LastMessage}";
            // Gives an abbreviated month, two-digit day and four-digit year. The month name
            // follows the current culture.
            lastMessageDateLabel.Text = Item.LastMessageDate.ToString("MMM dd, yyyy");
                
            // Every change sets both states, so bold and tint from a previous Item never carry
            // over to the next one.
            fullNameLabel.FontAttributes = Item.HasUnreadMessages ? FontAttributes.Bold : FontAttributes.None;
            lastMessage.FontAttributes = Item.HasUnreadMessages ? FontAttributes.Bold : FontAttributes.None;
            lastMessageDateLabel.FontAttributes = Item.HasUnreadMessages ? FontAttributes.Bold : FontAttributes.None;
            
            background.BackgroundColor = Item.HasUnreadMessages ? orangeCustomAlpha10Color : greyColor;
        }

        #region Properties
        public ApiChatConversationResponse Item
        {
            get => (ApiChatConversationResponse) GetValue(ItemProperty);
            set => SetValue(ItemProperty, value);
        }

        protected virtual void OnItemChanged(ApiChatConversationResponse oldValue)
        {
            // A row whose list is reloaded is let go with no conversation; there is nothing to show.
            if (Item == null) return;
            UpdateAvatar();
            UpdateBasicInfo();
        }

        private static void ItemPropertyChanged(BindableObject bindableObject,
                                                object oldValue,
                                                object newValue)
        {
            // The callback is attached only to ItemProperty of this type, so the cast holds.
            var control = (ConversationListItem) bindableObject;
            control.OnItemChanged((ApiChatConversationResponse) oldValue);
        }


        public CommunityTranslation CommunityTranslation
        {
            get => (CommunityTranslation) GetValue(CommunityTranslationProperty);
            set => SetValue(CommunityTranslationProperty, value);
        }
        #endregion
    }
}
