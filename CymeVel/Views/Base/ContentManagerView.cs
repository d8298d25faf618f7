/*
 * Base view that holds up to five child views in bindable properties, PrimaryContent through
 * FifthContent, each null by default and bound two-way. Setting one runs its static change
 * callback, which casts the bindable object back to ContentManagerView and calls a matching
 * protected virtual hook with the previous view. The hooks are empty here, so this class places
 * nothing on screen itself. A subclass overrides the hooks to lay out or swap the views, reading
 * the new value from the property. The five properties are independent and share no state.
 */
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Views.Base
{
    [ExcludeFromCoverage]
    public class ContentManagerView : ContentView
    {
        /// <summary>
        /// Two-way mode lets a binding receive a view that this control sets, and the name string
        /// must match the CLR property below for bindings by name to resolve.
        /// </summary>
        public static readonly BindableProperty PrimaryContentProperty =
            BindableProperty.Create(
                "PrimaryContent",
                typeof(View),
                typeof(ContentManagerView),
                null,
                BindingMode.TwoWay,
                propertyChanged: PrimaryContentChanged);

        public View PrimaryContent
        {
            get => (View)GetValue(PrimaryContentProperty);
            set => SetValue(PrimaryContentProperty, value);
        }

        /// <summary>
        /// Receives only the old view; an override gets the new one from PrimaryContent, which
        /// already holds it when the hook runs.
        /// </summary>
        protected virtual void OnPrimaryContentChanged(View oldValue) { }

        /// <summary>
        /// Xamarin.Forms calls this only when the stored value changes, so setting the same view
        /// twice runs no hook.
        /// </summary>
        static void PrimaryContentChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((ContentManagerView)bindableObject).OnPrimaryContentChanged((View)oldValue);
        }

        public static readonly BindableProperty SecondaryContentProperty =
            BindableProperty.Create(
                "SecondaryContent",
                typeof(View),
                typeof(ContentManagerView),
                null,
                BindingMode.TwoWay,
                propertyChanged: SecondaryContentChanged);

        public View SecondaryContent
        {
            get => (View)GetValue(SecondaryContentProperty);
            set => SetValue(SecondaryContentProperty, value);
        }

        protected virtual void OnSecondaryContentChanged(View oldValue) { }

        static void SecondaryContentChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((ContentManagerView)bindableObject).OnSecondaryContentChanged((View)oldValue);
        }

        public static readonly BindableProperty ThirdContentProperty =
            BindableProperty.Create(
                "ThirdContent",
                typeof(View),
                typeof(ContentManagerView),
                null,
                BindingMode.TwoWay,
                propertyChanged: ThirdContentChanged);

        public View ThirdContent
        {
            get => (View)GetValue(ThirdContentProperty);
            set => SetValue(ThirdContentProperty, value);
        }

        protected virtual void OnThirdContentChanged(View oldValue) { }

        static void ThirdContentChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((ContentManagerView)bindableObject).OnThirdContentChanged((View)oldValue);
        }

        public static readonly BindableProperty FourthContentProperty =
            BindableProperty.Create(
                "FourthContent",
                typeof(View),
                typeof(ContentManagerView),
                null,
                BindingMode.TwoWay,
                propertyChanged: FourthContentChanged);

        public View FourthContent
        {
            get => (View)GetValue(FourthContentProperty);
            set => SetValue(FourthContentProperty, value);
        }

        protected virtual void OnFourthContentChanged(View oldValue) { }

        static void FourthContentChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((ContentManagerView)bindableObject).OnFourthContentChanged((View)oldValue);
        }

        public static readonly BindableProperty FifthContentProperty =
            BindableProperty.Create(
                "FifthContent",
                typeof(View),
                typeof(ContentManagerView),
                null,
                BindingMode.TwoWay,
                propertyChanged: FifthContentChanged);

        public View FifthContent
        {
            get => (View)GetValue(FifthContentProperty);
            set => SetValue(FifthContentProperty, value);
        }

        /// <summary>
        /// Last of the five hooks; like the others it gets a null old value the first time a view
        /// is assigned, since the default is null.
        /// </summary>
        protected virtual void OnFifthContentChanged(View oldValue) { }

        static void FifthContentChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((ContentManagerView)bindableObject).OnFifthContentChanged((View)oldValue);
        }
    }
}
