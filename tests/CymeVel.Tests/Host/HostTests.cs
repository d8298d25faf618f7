using Xunit;

namespace CymeVel.Tests.Host
{
    public class HostTests : IClassFixture<AppFixture>
    {
        private readonly AppFixture app;

        public HostTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void Start_ShowsPreLogin_AndSignInReachesMainPageWithContent()
        {
            Assert.Contains("== PreLoginPage", app.FirstScreen);

            Assert.Contains("== LoginPage", app.Do("tap 2"));
            var main = app.Do("type 1 anna@cymevel.test", "type 2 cymevel123", "tap 3");

            Assert.True(main.Contains("== MainPage"), main);
            Assert.Contains("Professional skills", main);
        }
    }
}
