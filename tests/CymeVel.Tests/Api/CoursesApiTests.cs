using System.Linq;
using CymeVel.BusinessLogic.API;
using Xunit;

namespace CymeVel.Tests.Api
{
    [Collection(ApiFixture.Collection)]
    public class CoursesApiTests : IClassFixture<ApiFixture>
    {
        private readonly ApiFixture api;

        public CoursesApiTests(ApiFixture api)
        {
            this.api = api;
        }

        [Fact]
        public void AnsweringAndCompletingModules_MovesTheCourseFromOngoingToCompleted()
        {
            var client = api.SignIn("anna@cymevel.test");
            var courses = new CoursesService(client);
            var modules = new ModulesService(client);
            Assert.Empty(courses.GetOngoingCourses());

            var question = modules.GetQuestion(11);
            Assert.Equal(new[] { 67d, 33d, 0d }, question.Answers.Select(a => System.Math.Round(a.Percentage * 100)));
            modules.AnswerQuestion(11, question.Id, question.Answers[2].Id);
            Assert.Equal(new[] { 50d, 25d, 25d }, modules.GetQuestion(11).Answers.Select(a => System.Math.Round(a.Percentage * 100)));

            modules.MarkCompleted(11);
            modules.Rate(11, 4);
            Assert.Equal(1, courses.GetOngoingCourses().Single().Id);
            Assert.Contains(courses.GetMyCourses(), c => c.Id == 2 && c.IsFavourite);
            modules.MarkCompleted(12);
            var course = courses.GetCourseById(1);
            Assert.Equal(2, course.CompletedModulesCount);
            Assert.Equal(4, course.Modules.Single(m => m.Id == 11).Rating);
            Assert.Equal(1, courses.GetCompletedCourses().Single().Id);
            Assert.Empty(courses.GetOngoingCourses());
            Assert.Equal(new[] { 2 }, courses.SearchCourses("finance").Select(c => c.Id));
            Assert.Equal(new[] { 2, 3 }, courses.GetSuggestedCourses("Veterinarian", "Employed", "No debt").Select(c => c.Id));
        }
    }
}
