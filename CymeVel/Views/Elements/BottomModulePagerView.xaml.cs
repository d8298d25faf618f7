/*
 * BottomModulePagerView exposes two bindable properties, the current Module and the AllModules
 * sequence. Each is routed through a static change callback into a protected virtual hook that
 * receives the previous value. Both hooks are empty here, so setting either property only stores
 * it unless a subclass overrides the hook. ModuleItem is a plain record describing one course
 * module.
 */
using System.Collections.Generic;

using CymeVel.Common;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BottomModulePagerView : ContentView
    {
        /// <summary>
        /// Defaults to null and binds one way; changes are passed to ModuleChanged.
        /// </summary>
        public static readonly BindableProperty ModuleProperty = BindableProperty.Create(nameof(Module),
                                                                                         typeof(ModuleItem),
                                                                                         typeof(BottomModulePagerView), null, BindingMode.OneWay, null, ModuleChanged);

        /// <summary>
        /// Typed as IEnumerable&lt;ModuleItem&gt;, so any sequence of modules can be bound. Changes
        /// are passed to AllModulesChanged.
        /// </summary>
        public static readonly BindableProperty AllModulesProperty = BindableProperty.Create(nameof(AllModules),
                                                                                         typeof(IEnumerable<ModuleItem>),
                                                                                         typeof(BottomModulePagerView), null, BindingMode.OneWay, null, AllModulesChanged);
        public BottomModulePagerView()
        {
            InitializeComponent();
        }

        public ModuleItem Module
        {
            get => (ModuleItem)GetValue(ModuleProperty);
            set => SetValue(ModuleProperty, value);
        }

        /// <summary>
        /// Empty hook; an override gets the old value as a parameter and reads the new one from
        /// Module.
        /// </summary>
        protected virtual void OnModuleChanged(ModuleItem oldValue)
        {

        }

        /// <summary>
        /// Static because BindableProperty.Create takes a delegate without an instance; the
        /// bindable object is cast back to reach the virtual hook.
        /// </summary>
        private static void ModuleChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            (bindableObject as BottomModulePagerView).OnModuleChanged(oldValue as ModuleItem);
        }

        public IEnumerable<ModuleItem> AllModules
        {
            get => (IEnumerable<ModuleItem>)GetValue(AllModulesProperty);
            set => SetValue(AllModulesProperty, value);
        }

        /// <summary>
        /// Empty hook following the same pattern; the new sequence is read from AllModules.
        /// </summary>
        protected virtual void OnAllModulesChanged(IEnumerable<ModuleItem> oldValue)
        {

        }

        private static void AllModulesChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            (bindableObject as BottomModulePagerView).OnAllModulesChanged(oldValue as IEnumerable<ModuleItem>);
        }

        /// <summary>
        /// Data for one module: its display, course, presenter and media details, plus an Order and
        /// a completion flag.
        /// </summary>
        public class ModuleItem
        {
            public Color Color { get; set; }
            public string CourseCategory { get; set; }
            public string CourseTitle { get; set; }
            public string IconUrl { get; set; }
            public int Id { get; set; }
            public bool IsCompleted { get; set; }
            public string Name { get; set; }
            public int Order { get; set; }
            public string Presenter { get; set; }
            public int PresenterId { get; set; }
            public int Rating { get; set; }
            public string Scenario { get; set; }
            public string Transcript { get; set; }
            public string VideoUrl { get; set; }
        }
    }
}
