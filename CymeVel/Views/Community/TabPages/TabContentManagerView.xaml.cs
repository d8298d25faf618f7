/*
 * Shows one of up to five content slots based on a bindable tab index. Setting ActiveTabIndex,
 * directly or through a binding, fires the static change callback. That callback casts the sender
 * and calls the virtual handler, which maps indices 0 to 4 onto PrimaryContent through
 * FifthContent.
 */
using CymeVel.Views.Base;
using CymeVel.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Community.TabPages
{
    [ExcludeFromCoverage]
    public partial class TabContentManagerView : ContentManagerView
    {
        public static readonly BindableProperty ActiveTabIndexProperty = BindableProperty.Create(nameof(ActiveTabIndex),
                                                                                                       typeof(int),
                                                                                                       typeof(TabContentManagerView),
                                                                                                       defaultValue: 0,
                                                                                                       propertyChanged: ActiveTabIndexChanged);

        public TabContentManagerView()
        {
            InitializeComponent();
            // A default of 0 raises no change callback, so the first tab must be shown here
            // explicitly.
            Content = PrimaryContent;
        }

        public int ActiveTabIndex
        {
            get { return (int)GetValue(ActiveTabIndexProperty); }
            set { SetValue(ActiveTabIndexProperty, value); }
        }

        /// <summary>
        /// Overrides receive the previous index; this version reads only the new one from
        /// ActiveTabIndex.
        /// </summary>
        protected virtual void OnActiveTabIndexChanged(int oldValue)
        {
            switch (ActiveTabIndex)
            {
                case 0:
                    Content = PrimaryContent;
                    break;
                case 1:
                    Content = SecondaryContent;
                    break;
                case 2:
                    Content = ThirdContent;
                    break;
                case 3:
                    Content = FourthContent;
                    break;
                case 4:
                    Content = FifthContent;
                    break;
                // Out-of-range indices, such as 7 or -1, fall back to PrimaryContent instead of
                // keeping the previous tab visible.
                default:
                    Content = PrimaryContent;
                    break;
            }
        }

        private static void ActiveTabIndexChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            // The cast holds because this type owns the property in its Create call.
            var instance = (TabContentManagerView)bindableObject;
            instance.OnActiveTabIndexChanged((int)oldValue);
        }
    }
}
