/*
 * Two bindable properties carry the row's data: Module is the module shown, and AllModules is the
 * set it belongs to. Neither property registers a change callback, so beyond InitializeComponent
 * the code-behind does no work.
 */
using System.Collections.Generic;
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    /// <summary>
    /// One module row of a course: order, name, presenter and whether it is completed. A tap
    /// passes this view, with its Module and AllModules, to ModuleBriefViewModel, which opens the
    /// learn page.
    /// </summary>
    [ExcludeFromCoverage]
    public partial class ModuleBriefView : ContentView
    {
        /// <summary>
        /// Defaults to null; the row's bindings read this module's fields.
        /// </summary>
        public static readonly BindableProperty ModuleProperty =
            BindableProperty.Create(nameof(Module), typeof(ModuleItem), typeof(ModuleBriefView), null);

        /// <summary>
        /// Keeps the whole module set beside the one shown, so a tap can hand both on together; it
        /// defaults to null.
        /// </summary>
        public static readonly BindableProperty AllModulesProperty =
            BindableProperty.Create(nameof(AllModules), typeof(IEnumerable<ModuleItem>), typeof(ModuleBriefView), null);

        public ModuleBriefView()
        {
            InitializeComponent();
        }

        public ModuleItem Module
        {
            get => (ModuleItem)GetValue(ModuleProperty);
            set => SetValue(ModuleProperty, value);
        }

        public IEnumerable<ModuleItem> AllModules
        {
            get => (IEnumerable<ModuleItem>)GetValue(AllModulesProperty);
            set => SetValue(AllModulesProperty, value);
        }

        /// <summary>
        /// Plain data with no change notification, so changing a field after binding does not
        /// refresh the row.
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
