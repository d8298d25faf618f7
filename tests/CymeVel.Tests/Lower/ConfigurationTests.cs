using CymeVel.BusinessLogic;
using Xunit;

namespace CymeVel.Tests.Lower
{
    public class ConfigurationTests
    {
        [Fact]
        public void Configuration_IsReadFromTheEmbeddedFile()
        {
            var settings = Configuration.GetConfiguration();

            Assert.Equal("http://127.0.0.1:5080", settings.ApiUrl);
            Assert.Equal(string.Empty, settings.AppcenterAndroid);
            Assert.Same(settings, Configuration.GetConfiguration());
        }

        [Fact]
        public void ResourceLoader_MatchesBySuffixIgnoringCaseAndMissesQuietly()
        {
            var assembly = typeof(Configuration).Assembly;

            Assert.Contains("\"ApiUrl\"", ResourceLoader.GetEmbeddedResourceString(assembly, "CONFIGURATION.JSON"));
            Assert.NotEmpty(ResourceLoader.GetEmbeddedResourceBytes(assembly, "n.json"));
            Assert.Equal(string.Empty, ResourceLoader.GetEmbeddedResourceString(assembly, "missing.json"));
            Assert.Null(ResourceLoader.GetEmbeddedResourceBytes(assembly, "missing.json"));
        }
    }
}
