/*
 * Checks ResourceLoader on the assembly holding Configuration: a resource is found by its name's
 * ending, regardless of case, and a name matching nothing yields an empty string for text and null
 * for bytes instead of throwing.
 */
using CymeVel.BusinessLogic;
using Xunit;

namespace CymeVel.Tests.Lower
{
    public class ResourceLoaderTests
    {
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
