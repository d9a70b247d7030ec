/*
 * Turns a deep-link URL into a brand, a decoded JWT access token and that token's name claim. The
 * constructor runs its checks in order and stops at the first failure, recording that message in
 * ParseError; ContainsError then reports true and the properties not yet assigned stay null.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Security.Claims;
using System.Web;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;

namespace Launcher.Common.DeepLinking
{
    public class DeepLink
    {
        public bool ContainsError => !string.IsNullOrEmpty(ParseError);
        public string ParseError { get; }
        public string Raw { get; }
        public string Brand { get; }
        public string Username { get; }
        public JwtSecurityToken AccessToken { get; }

        /// <summary>
        /// Raw is set only once the argument is non-empty. A string that is not an absolute URI
        /// makes ParseDeepLink throw instead of setting ParseError.
        /// </summary>
        public DeepLink(string argument)
        {
            if (string.IsNullOrEmpty(argument))
            {
                ParseError = "Empty Deep Link";
                return;
            }

            Raw = argument;
            var uri = ParseDeepLink(argument);

            if (!uri.HasKeys())
            {
                ParseError = "Deep Link URL doesn't contain any valid keys";
                return;
            }

            var brand = uri.Get("brand");
            var token = uri.Get("token");

            if (brand == null)
            {
                ParseError = "Deep Link URL was incomplete, missing the brand identifier";
                return;
            }

            if (token == null)
            {
                ParseError = "Token was null";
                return;
            }

            var handler = new JwtSecurityTokenHandler();
            if (!handler.CanReadToken(token))
            {
                ParseError = "Deep Link URL contains an invalid Access Token";
                return;
            }

            // Brand is assigned only after the token decodes, so a DeepLink with an error never
            // carries a brand.
            AccessToken = handler.ReadJwtToken(token);

            Brand = brand;
            // A token without a name claim gives an empty string, not null.
            Username = AccessToken.Claims.FirstOrDefault(c => c.Type == "name")?.Value ?? string.Empty;
        }

        private static NameValueCollection ParseDeepLink(string url)
        {
            var uri = new Uri(url);
            return HttpUtility.ParseQueryString(uri.Query);
        }
    }
}
