/*
 * Drives both CAPL bridges through init, calls and deinit against their applications, and judges
 * each outcome by what the bridge writes to standard output and by the measurement's Running flag.
 * Output captures the console around one action. NewBridge clears a bridge class's statics and
 * stops the measurement, so each test starts as if in a fresh process. The tests swap Console.Out
 * and reset statics, so the assembly attribute below turns off parallel runs.
 */
using System;
using System.IO;
using System.Reflection;
using Applications;
using CanAnalyser6_0_50;
using Capl_CANoe_6_0;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test runs for both bridges: CaplBinder on the CANoe stand-in, CaplAnalyzer on the
    /// CANalyzer one.
    /// </summary>
    public class BridgeTests
    {
        /// <summary>
        /// Each row pairs a bridge type with the application whose measurement it controls, and
        /// every theory runs once per row.
        /// </summary>
        public static TheoryData<Type, Type> Bridges = new TheoryData<Type, Type>
        {
            { typeof(CaplBinder), typeof(CANoeApplication) },
            { typeof(CaplAnalyzer), typeof(CANalyzerApplication) },
        };

        /// <summary>
        /// Runs the action and returns what it wrote to standard output.
        /// </summary>
        internal static string Output(Action action)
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
                // Restored in finally so that a throwing action does not leave later output
                // captured in this writer.
                Console.SetOut(console);
            }
            return written.ToString();
        }

        /// <summary>
        /// A bridge as in a new process: the statics that every instance shares (the measurement
        /// and the CAPL handles) are cleared, and the application's measurement is stopped.
        /// </summary>
        private static dynamic NewBridge(Type bridge, Type application)
        {
            foreach (FieldInfo field in bridge.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            {
                // Every static non-public field is set to null, whatever it holds.
                field.SetValue(null, null);
            }
            // Stopping writes to the console, so it runs inside Output to keep that text out of
            // the test log.
            Output(() => Measurement(application).Stop());
            return Activator.CreateInstance(bridge);
        }

        private static dynamic Measurement(Type application)
        {
            // A new application object is made on each call, and the tests rely on each one
            // reporting the same measurement state.
            return ((dynamic)Activator.CreateInstance(application)).Measurement;
        }

        [Theory]
        [MemberData(nameof(Bridges))]
        public void InitStartsTheMeasurementAndDeInitStopsIt(Type bridge, Type application)
        {
            dynamic binder = NewBridge(bridge, application);
            bool initialised = false;

            // initialised is set inside the lambda because Output takes an Action and returns only
            // the text.
            Assert.Contains("measurement started", Output(() => initialised = binder.Init_DLL()));
            Assert.True(initialised);
            Assert.True(Measurement(application).Running);

            Assert.Contains("measurement stopped", Output(() => binder.DeInit_DLL()));
            Assert.False(Measurement(application).Running);
        }

        [Theory]
        [MemberData(nameof(Bridges))]
        public void CallsReachTheirCaplFunctionsWithTheirValues(Type bridge, Type application)
        {
            dynamic binder = NewBridge(bridge, application);
            Output(() => binder.Init_DLL());

            string output = Output(() =>
            {
                binder.Test_Frequency(150);
                binder.Test_DwellTime_Start();
                binder.Test_Amplitude_Modulation_Internal(1000, 80);
                binder.TurnTable_Movement_Stopped(90);
            });

            Assert.Contains("CAPL Test_Frequency(150)", output);
            Assert.Contains("CAPL Test_DwellTime_Start()", output);
            Assert.Contains("CAPL Test_Amplitude_Modulation_Internal(1000, 80)", output);
            Assert.Contains("CAPL TurnTable_Movement_Stopped(90)", output);
        }

        [Theory]
        [MemberData(nameof(Bridges))]
        public void MeasurementRunningBeforeInitIsLeftRunning(Type bridge, Type application)
        {
            dynamic binder = NewBridge(bridge, application);
            // The measurement is started outside the bridge, so Init_DLL finds it running and
            // DeInit_DLL must leave it running.
            Output(() => Measurement(application).Start());

            Assert.Contains("CaplBinder_6_0_Init AlreadyRun", Output(() => binder.Init_DLL()));
            string output = Output(() => binder.DeInit_DLL());

            Assert.Contains("Measurement is not stopped", output);
            Assert.True(Measurement(application).Running);
        }

        [Theory]
        [MemberData(nameof(Bridges))]
        public void SecondInstanceContinuesTheRunningMeasurement(Type bridge, Type application)
        {
            dynamic first = NewBridge(bridge, application);
            Output(() => first.Init_DLL());
            // Made without NewBridge, so the statics set by the first instance stay in place and
            // the second instance sees the measurement that the first one started.
            dynamic second = Activator.CreateInstance(bridge);
            bool initialised = false;

            string output = Output(() => initialised = second.Init_DLL());
            // The measurement must still be running after the second instance's DeInit_DLL, as
            // asserted below.
            Output(() => second.DeInit_DLL());

            Assert.Contains("Init_DLL Continue instance", output);
            Assert.DoesNotContain("measurement started", output);
            Assert.True(initialised);
            Assert.True(Measurement(application).Running);
        }

        [Theory]
        [MemberData(nameof(Bridges))]
        public void BeforeInitNothingIsReachedOrStopped(Type bridge, Type application)
        {
            // Init_DLL is never called here, so every call must quietly do nothing instead of
            // throwing.
            dynamic binder = NewBridge(bridge, application);

            string output = Output(() =>
            {
                binder.Test_Frequency(150);
                binder.Test_Modulation_On();
                binder.DeInit_DLL();
            });

            Assert.DoesNotContain("CAPL", output);
            Assert.DoesNotContain("Exception", output);
            Assert.DoesNotContain("measurement stopped", output);
            Assert.Contains("test/Measurement is not stopped at this deconstruction", output);
        }
    }
}
