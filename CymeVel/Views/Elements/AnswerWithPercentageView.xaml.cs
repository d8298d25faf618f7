/*
 * Partial ContentView whose constructor has an empty body, so nothing is set up here.
 */
using CymeVel.ViewModel;
using CymeVel.Common;
using CymeVel.BusinessLogic.Models;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    public partial class AnswerWithPercentageView : ContentView
    {
        public AnswerWithPercentageView()
        {
        }
    }
}
