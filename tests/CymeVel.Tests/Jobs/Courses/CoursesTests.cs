/*
 * Drives the app's course screens through the phone host: the course lists by category, text and
 * suggested search, a course's modules, learning a module, answering its question, and the My
 * courses tabs. Each test signs in as a different seeded member, and some first mark modules
 * completed on the server through a separate ModulesService session. Checks use the returned
 * screen text, the view models behind the pages, or Server.Completed, which collects completions
 * as pairs. OpenCourse holds the shared path from the Courses tab to a course's details page.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using CymeVel.Api;
using CymeVel.BusinessLogic.API;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.Common;
using CymeVel.Host;
using CymeVel.Tests.Host;
using CymeVel.ViewModel;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CymeVel.Tests.Jobs.Courses
{
    /// <summary>
    /// The course jobs as a member does them on the phone: all courses, search, a course's details,
    /// learning a module, answering its question and the my courses lists. Each test starts the app
    /// anew and signs in as its own seeded member, so what one does leaves the others' lists alone;
    /// the clock steps a second per command, counted across the tests, past the app's debouncer.
    /// </summary>
    public class CoursesTests : PhoneTest
    {
        public CoursesTests(AppFixture app) : base(app)
        {
        }

        [Fact]
        public void AllCourses_ListsTheCoursesByCategory_AndACardOpensItsDetails()
        {
            SignIn("ben@cymevel.test");
            Tap("<StackLayout>", "\nCourses\n");
            // The single-string form of Tap names the element together with its text.
            Assert.Contains("== CoursesAllCoursesPage", Tap("<Label> All courses"));

            var category = Tap("<StackLayout> Professional skills");
            // Each course card shows its title and then how many of its modules are completed out
            // of all of them; Ben has completed none so far.
            Assert.Contains("Clinical Communication\n0 of 2", category);
            Assert.Contains("Wellbeing at Work\n0 of 1", category);
            // Personal Finance belongs to another category, so it must not appear under this one.
            Assert.DoesNotContain("Personal Finance", category);

            var details = Tap("<Grid>", "Clinical Communication");
            Assert.Contains("== CourseDetailsModulesPage", details);
            Assert.Contains("Talk with clients about diagnosis", details);
            // The regular expression requires the first module to be listed before the second.
            Assert.Matches(@"Breaking bad news[\s\S]*Discussing costs", details);
        }

        [Fact]
        public void Search_FindsByTextAndBySuggestion_AndShowsNothingWhenNothingMatches()
        {
            SignIn("anna@cymevel.test");
            Tap("<StackLayout>", "\nCourses\n");
            // Asking for suggestions before choosing an educational level only raises a toast.
            Assert.Contains("-- toast: Choose Educational Level", Tap("button (Show suggested courses)"));

            Type("entry \"Search courses\"", "Finance");
            var found = Tap("button (Search)");
            Assert.Contains("== CoursesSearchResultsPage", found);
            Assert.Single(ViewModelLocator.CoursesSearchResults.SearchResult);
            Assert.Contains("Personal Finance", found);
            phone.Execute("back");

            // Three pickers set the member's situation, and the suggestions that follow depend on
            // these choices.
            Pick("picker \"Educational level\"", "Veterinarian");
            Pick("picker \"Employment status\"", "Employed");
            Pick("picker \"Financial status\"", "No debt");
            var suggested = Tap("button (Show suggested courses)");
            Assert.Contains("Personal Finance", suggested);
            Assert.Contains("Wellbeing at Work", suggested);
            Assert.DoesNotContain("Clinical Communication", suggested);
            phone.Execute("back");

            Type("entry \"Search courses\"", "surgery");
            Assert.Contains("== CoursesSearchResultsPage", Tap("button (Search)"));
            // A search with no match still opens the results page, with an empty list.
            Assert.Empty(ViewModelLocator.CoursesSearchResults.SearchResult);
        }

        [Fact]
        public void CourseDetails_ShowTheModulesWithProgress_AndLeadToMyCourses()
        {
            SignIn("eve@cymevel.test");
            // The completion is written on the server before the course is opened, so the details
            // page reads it when it loads.
            new ModulesService(app.Api.SignIn("eve@cymevel.test")).MarkCompleted(11);
            OpenCourse("Professional skills", "Clinical Communication");

            var details = phone.Show();
            // The Completed label sits two lines below the module title, and only the completed
            // module has it.
            Assert.Matches(@"Breaking bad news\n[^\n]*\nCompleted\n", details);
            Assert.DoesNotMatch(@"Discussing costs\n[^\n]*\nCompleted\n", details);

            var mine = Tap("button (My courses)");
            Assert.Contains("== MyCoursesOnGoingPage", mine);
            // The course counts as ongoing with one of its two modules done.
            Assert.Matches(@"Clinical Communication\n0d ago\n1 of 2", mine);
        }

        [Fact]
        public void Learning_MovesBetweenModules_MarksTheModuleCompletedWhilePlaying_AndTheEndOpensTheQuestion()
        {
            SignIn("ben@cymevel.test");
            OpenCourse("Financial wellness", "Personal Finance");
            Assert.Contains("Module 1 of 3", Tap("<Grid>", "Making a budget"));
            Assert.Contains("Module 2 of 3", Tap("button (Next)"));
            var first = Tap("button (Previous)");
            Assert.Contains("== CourseDetailsLearnPage - Making a budget", first);
            // The first module offers no Previous button.
            Assert.DoesNotContain("button (Previous)", first);

            Tap("button (Play)");
            Type("slider", "0.5");
            // Moving the slider halfway while the video plays marks the module completed, both on
            // screen and on the server.
            Assert.Contains("Completed", ShowWhen(s => s.Contains("Completed")));
            Assert.Contains((2, 21), Server.Completed);

            Type("slider", "0.99");
            // Moving near the end opens the module's question page.
            Assert.Contains("What goes first in a budget?", ShowWhen(s => s.Contains("== CourseDetailsAnswerPage")));
        }

        [Fact]
        public void Answering_SendsTheChoice_AndShowsEachOptionsShareOfAllAnswers()
        {
            SignIn("carla@cymevel.test");
            OpenCourse("Professional skills", "Clinical Communication");
            Tap("<Grid>", "Breaking bad news");
            var question = Tap("<Label> Answer");
            Assert.Contains("What should you do first when breaking bad news?", question);
            // Before any choice, each of the three options shows an unchecked radio image.
            Assert.Equal(3, Regex.Matches(question, @"image: \S*ic_radio_unchecked").Count);

            // Tapping an option checks exactly one radio.
            Assert.Single(Regex.Matches(Tap("<CheckboxWithTextView>", "Talk about costs"), @"image: \S*ic_radio_button_checked"));
            var shares = Tap("button (Submit)");

            // Carla's earlier answer (the first option) is replaced: ben chose the first, david the second.
            Assert.Matches(@"33 %\nAsk what the client already knows\n[\s\S]*33 %\nGive all the facts at once\n[\s\S]*33 %\nTalk about costs", shares);
            // Once the answer is sent, the option shares replace the form and the Submit button is
            // gone.
            Assert.DoesNotContain("button (Submit)", shares);
            Assert.Contains((3, 11), Server.Completed);
        }

        [Fact]
        public void MyCourses_ListWhatTheUserStarted_Finished_AndFavoured_AndSearchLeadsToTheSearch()
        {
            var modules = new ModulesService(app.Api.SignIn("anna@cymevel.test"));
            // Both completions are recorded before the app signs in, so the lists load with them.
            modules.MarkCompleted(11);
            modules.MarkCompleted(31);
            SignIn("anna@cymevel.test");

            var ongoing = Tap("<HeaderSeeMoreView> My courses");
            Assert.Contains("== MyCoursesOnGoingPage", ongoing);
            Assert.Matches(@"Clinical Communication\n0d ago\n1 of 2", ongoing);
            // A course whose only module is done is no longer ongoing and moves to the Completed
            // tab.
            Assert.DoesNotContain("Wellbeing at Work", ongoing);

            var completed = Tap("<Label> Completed");
            Assert.Matches(@"Wellbeing at Work\n0d ago\n1 of 1", completed);
            Assert.DoesNotContain("Clinical Communication", completed);

            var favourites = Tap("<Label> Favourites");
            Assert.Contains("Personal Finance", favourites);
            Assert.DoesNotContain("Clinical Communication", favourites);

            Tap("<Label> On going");
            Assert.Contains("== CoursesSearchPage", Tap("button (Search courses)"));
        }

        [Fact]
        public void Learning_CountsAModuleCompletedOnlyPastFifteenSecondsOfVideo()
        {
            SignIn("carla@cymevel.test");
            OpenCourse("Professional skills", "Wellbeing at Work");
            Tap("<Grid>", "Recognising burnout");
            var learn = ViewModelLocator.CourseDetailsLearn;

            // The lambdas return a value only so that they fit phone.Run, which returns what it
            // runs. A position of exactly 15 seconds does not complete the module.
            phone.Run(() => { learn.PositionChangedCommand.Execute(TimeSpan.FromSeconds(15)); return true; });
            Assert.False(learn.IsCompleted.Value);
            Assert.DoesNotContain((3, 31), Server.Completed);

            // At 16 seconds the module is marked completed on the learn page, on the pager's
            // module and on the server, so the limit is strictly above 15 seconds.
            phone.Run(() => { learn.PositionChangedCommand.Execute(TimeSpan.FromSeconds(16)); return true; });
            Assert.True(learn.IsCompleted.Value);
            Assert.True(ViewModelLocator.ModulePager.Module.IsCompleted);
            Assert.Contains((3, 31), Server.Completed);
        }


        /// <summary>
        /// Opens a course from the Courses tab through All courses and the category, and checks
        /// that its details page opened, so later steps start from there.
        /// </summary>
        private void OpenCourse(string category, string course)
        {
            Tap("<StackLayout>", "\nCourses\n");
            Tap("<Label> All courses");
            Tap("<StackLayout> " + category);
            Assert.Contains("== CourseDetailsModulesPage", Tap("<Grid>", course));
        }
    }
}
