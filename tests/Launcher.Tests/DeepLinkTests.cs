/*
 * Checks how deep links are parsed and how one is picked out of command-line arguments. Link
 * builds a test URL from the detector's private scheme, brand B and an unsigned JWT that carries
 * the user name in its name claim. The other test classes reuse Scheme and Link.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Reflection;
using System.Security.Claims;
using Launcher.Common.DeepLinking;
using Xunit;

namespace Launcher.Tests
{
    public class DeepLinkTests
    {
        /// <summary>
        /// The field is private and static, so it is read by reflection with a null instance.
        /// Renaming the field breaks every test that builds a link.
        /// </summary>
        internal static readonly string Scheme = (string)typeof(DeepLinkArgumentDetector)
            .GetField("DeepLinkUrlSchemeBase", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        internal static string Link(string name)
        {
            var token = new JwtSecurityToken(claims: new[] { new Claim("name", name) });
            // The token is written without signing credentials, and the parser is expected to take
            // the user name from its name claim.
            return Scheme + "://login?brand=B&token=" + new JwtSecurityTokenHandler().WriteToken(token);
        }

        [Fact]
        public void ValidLinkGivesBrandAndUserName()
        {
            var deepLink = new DeepLink(Link("Alice"));

            Assert.False(deepLink.NullOrInvalid());
            Assert.Equal("B", deepLink.Brand);
            Assert.Equal("Alice", deepLink.Username);
        }

        [Fact]
        public void IncompleteLinksTellWhatIsWrong()
        {
            // Each case adds one more part of the URL, so each expected message names the first
            // part still missing or wrong.
            Assert.Equal("Empty Deep Link", new DeepLink("").ParseError);
            Assert.Equal("Deep Link URL doesn't contain any valid keys", new DeepLink(Scheme + "://login").ParseError);
            Assert.Equal("Deep Link URL was incomplete, missing the brand identifier", new DeepLink(Scheme + "://login?token=x").ParseError);
            Assert.Equal("Token was null", new DeepLink(Scheme + "://login?brand=B").ParseError);
            Assert.Equal("Deep Link URL contains an invalid Access Token", new DeepLink(Scheme + "://login?brand=B&token=x").ParseError);
        }

        [Fact]
        public void DetectorPicksTheLinkAmongTheArguments()
        {
            var link = Link("Alice");

            Assert.Equal(link, new DeepLinkArgumentDetector(new[] { "-windowed", link, "other" }).GetDeepLinkArgument());
            // When no argument is a deep link, the detector returns null.
            Assert.Null(new DeepLinkArgumentDetector(new[] { "-windowed" }).GetDeepLinkArgument());
        }
    }
}
