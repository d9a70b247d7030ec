/*
 * Picks the deep-link argument out of the command-line arguments: GetDeepLinkArgument returns the
 * first one that begins with the scheme prefix, or null when none does.
 */
using System.Linq;

namespace Launcher.Common.DeepLinking
{
    public class DeepLinkArgumentDetector
    {
        private const string DeepLinkUrlSchemeBase = "com.seldania";
        private readonly string[] _commandLineArgs;

        public DeepLinkArgumentDetector(string[] commandLineArgs)
        {
            _commandLineArgs = commandLineArgs;
        }

        public string GetDeepLinkArgument()
        {
            return _commandLineArgs.FirstOrDefault(a => a.StartsWith(DeepLinkUrlSchemeBase));
        }
    }
}
