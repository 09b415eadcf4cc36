/*
 * Runs a multi-line shell script through /bin/bash and returns only the text printed between two
 * marker lines. The script is wrapped in echo commands for a start token and an end token. Its
 * standard output and error are read to the end and logged under the calling member's name. The
 * output is then cut down to the part between the markers.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;

namespace Telerik.NetworkConnections.Common
{
    internal static class Extensions
    {
        private static readonly string startToken = "FIDDLER_SCRIPT_START";
        private static readonly string endToken = "FIDDLER_SCRIPT_END";

        public static string ExecuteBash(this string cmd, [CallerMemberName] string callerName = "")
        {
            // The whole script is passed inside one double-quoted -c argument, so embedded double
            // quotes are escaped, and CRLF becomes LF to keep one command per line.
            var escapedArgs = cmd.Replace("\"", "\\\"").Replace("\r\n", "\n");

            escapedArgs = "echo " + startToken + "\n" + escapedArgs + "\necho " + endToken + "\n";

            var process = new Process()
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "/bin/bash",
                    Arguments = $"-c \"{escapedArgs}\"",
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                }
            };

            process.Start();

            var originalResult = process.StandardOutput.ReadToEnd();
            string error = process.StandardError.ReadToEnd();

            process.WaitForExit();
            process.Dispose();

            Logging.Logger.LogInformation("Script called from: " + callerName);
            if (!string.IsNullOrEmpty(originalResult))
            {
                Logging.Logger.LogInformation("Standard Output: " + originalResult);
            }

            if (!string.IsNullOrEmpty(error))
            {
                Logging.Logger.LogError("Standard Error: " + error);
            }

            var result = originalResult;
            if (!string.IsNullOrEmpty(result))
            {
                var indexOfStartToken = result.IndexOf(startToken);
                if (indexOfStartToken != -1)
                {
                    // Example: output "FIDDLER_SCRIPT_START\nabc\nFIDDLER_SCRIPT_END\n" becomes
                    // "\nabc\n", and callers trim the surrounding line breaks. If a marker is not
                    // found, that side is left uncut.
                    result = result.Substring(indexOfStartToken + startToken.Length);
                }

                var indexOfEndToken = result.IndexOf(endToken);
                if (indexOfEndToken != -1)
                {
                    result = result.Substring(0, indexOfEndToken);
                }
            }

            return result;
        }
    }
}
