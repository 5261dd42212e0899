using System;
using System.IO;
using CanAnalyser6_0_50;
using Capl_CANoe_6_0;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class BridgeTests
    {
        /// <summary>
        /// Runs the action and returns what it wrote to standard output.
        /// </summary>
        private static string Output(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter written = new StringWriter();
            Console.SetOut(written);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return written.ToString();
        }

        [Fact]
        public void DeInitBeforeInitStopsNothing()
        {
            Assert.Contains("Note CANoe: DeInit_DLL Status=CANoe test/Measurement is not stopped at this deconstruction",
                Output(() => new CaplBinder().DeInit_DLL()));
            Assert.Contains("Note CANalyzer: DeInit_DLL Status=CANalyzer test/Measurement is not stopped at this deconstruction",
                Output(() => new CaplAnalyzer().DeInit_DLL()));
        }
    }
}
