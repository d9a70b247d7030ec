/*
 * Treats a missing DeepLink and one that failed parsing the same way.
 */
namespace Launcher.Common.DeepLinking
{
    public static class DeepLinkExtensions
    {
        public static bool NullOrInvalid(this DeepLink deepLink) => deepLink == null || deepLink.ContainsError;
    }
}
