/*
 * Renders one chat message as a bubble whose look depends on whether the current user sent it.
 * Setting Item runs ItemPropertyChanged, which calls OnItemChanged, and that refreshes the avatar
 * and then the text, time, colour and layout from the message. Each step compares MyId with the
 * message's FromUserId. MyId has no change handler, so it must be set before Item, or the sender
 * check runs against the wrong id.
 */
using System;
using CymeVel.BusinessLogic.Models.API.Chat.Output;
using CymeVel.BusinessLogic.Models.API.Translation;
using Xamarin.Forms;

namespace CymeVel.Views.Chat
{
	[CymeVel.Common.ExcludeFromCoverage]
	public partial class ChatMessage : ContentView
	{
		/// <summary>
		/// Background for the current user's own bubbles. Other senders get the app's Grey
		/// resource, which is read once when the view is created.
		/// </summary>
		Color orangeCustomAlpha10Color = Color.FromHex("#f6e5e4");
		Color greyColor = (Color)Application.Current.Resources["Grey"];

		/// <summary>
		/// Two-way bindable property. Each new value runs ItemPropertyChanged, so the whole bubble
		/// is rebuilt from the new message.
		/// </summary>
		public static readonly BindableProperty ItemProperty =
			BindableProperty.Create(
				propertyName: "Item",
				returnType: typeof(ApiChatMessageResponse),
				declaringType: typeof(ChatMessage),
				defaultBindingMode: BindingMode.TwoWay,
				propertyChanged: ItemPropertyChanged);

		public ApiChatMessageResponse Item
		{
			get => (ApiChatMessageResponse)GetValue(ItemProperty);
			set => SetValue(ItemProperty, value);
		}

		protected virtual void OnItemChanged(ApiChatMessageResponse oldValue)
		{
			// A row whose list is reloaded is let go with no message; there is nothing to show.
			if (Item == null) return;
			UpdateAvatar();
			UpdateBasicInfo();
		}

		static void ItemPropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
			=> ((ChatMessage)bindableObject).OnItemChanged((ApiChatMessageResponse)oldValue);

		public ChatMessage()
		{
			InitializeComponent();
		}

		void UpdateAvatar()
		{
			// For the user's own messages no Uri is built; a member without an absolute avatar URI
			// shows no picture.
			avatarImage.Source = MyId == Item.FromUserId ? string.Empty : Uri.TryCreate(Item.Avatar, UriKind.Absolute, out var avatar) ? ImageSource.FromUri(avatar) : null;
			// Own messages hide the whole avatar column, not just the picture.
			avatarImageContainer.IsVisible = !(MyId == Item.FromUserId);
		}

		void UpdateBasicInfo()
		{
			// A left margin of 100 pushes own messages toward the right edge, while other messages
			// sit 10 in from the left.
			bubbleContainer.Margin = MyId == Item.FromUserId ? new Thickness(100, 0, 0, 0) : new Thickness(10, 0, 0, 0);
			messageLabel.Text = Item.Message;
			DateTime.SpecifyKind(Item.SendDate, DateTimeKind.Utc);

			// Today means the same local calendar day as now, so the message time is converted to
			// local time before its date is compared.
			bool isToday = DateTime.Now.Date == Item.SendDate.ToLocalTime().Date;
			// Messages from today show only the 12-hour time with AM or PM. Older ones add the
			// month, day and year after the time.
			messageDateLabel.Text = !isToday ? Item.SendDate.ToLocalTime().ToString("hh:mm tt MMM dd, yyyy") : Item.SendDate.ToLocalTime().ToString("hh:mm tt");
			bubble.BackgroundColor = MyId == Item.FromUserId ? orangeCustomAlpha10Color : greyColor;
			// The spacer appears only for the current user's own messages.
			spacer.IsVisible = MyId == Item.FromUserId;
		}

		/// <summary>
		/// Bindable property - community Translation
		/// </summary>
		public static readonly BindableProperty CommunityTranslationProperty =
			BindableProperty.Create(
				propertyName: "CommunityTranslation",
				returnType: typeof(CommunityTranslation),
				declaringType: typeof(ChatMessage),
				propertyChanged: null);

		public CommunityTranslation CommunityTranslation
		{
			get => (CommunityTranslation)GetValue(CommunityTranslationProperty);
			set => SetValue(CommunityTranslationProperty, value);
		}

		/// <summary>
		/// Bindable property - my ID
		/// </summary>
		public static readonly BindableProperty MyIdProperty =
			BindableProperty.Create(
				propertyName: "MyId",
				returnType: typeof(Guid),
				declaringType: typeof(ChatMessage),
				propertyChanged: null);

		/// <summary>
		/// Has no change handler, so changing it does not redraw the bubble until Item is set
		/// again.
		/// </summary>
		public Guid MyId
		{
			get => (Guid)GetValue(MyIdProperty);
			set => SetValue(MyIdProperty, value);
		}
	}
}
