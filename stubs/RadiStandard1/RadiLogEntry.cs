// Stand-in for RadiStandard1, the log library of the test program that calls these
// libraries; that program and its library are not available. Only what the libraries
// call is here: an entry is written as one line to standard output.
using System;

namespace RadiStandard1
{
    public class RadiLogEntry
    {
        private readonly string source;
        private readonly string message;

        public RadiLogEntry(string source, string message)
        {
            this.source = source;
            this.message = message;
        }

        /// <summary>
        /// Writes level, source and message, then the details as name=value pairs.
        /// </summary>
        public void Log(string level, params string[] details)
        {
            string line = level + " " + source + ": " + message;
            for (int i = 0; i + 1 < details.Length; i += 2)
            {
                line += " " + details[i] + "=" + details[i + 1];
            }
            Console.WriteLine(line);
        }
    }
}
