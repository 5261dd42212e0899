// Stand-in for the CANoe and CANalyzer automation servers, which run only on Windows and can't
// be had here. Only the members that the libraries call are here: a measurement that starts and
// stops, and CAPL functions whose calls are written as lines to standard output. As with the
// real programs, every client of one ProgId sees the same running application and measurement.
using System;
using System.Runtime.InteropServices;

namespace Applications
{
    [ProgId("CANoe.Application")]
    public class CANoeApplication
    {
        private static readonly Measurement measurement = new Measurement("CANoe");

        public Measurement Measurement => measurement;

        public Capl CAPL { get; } = new Capl();
    }

    [ProgId("CANalyzer.Application")]
    public class CANalyzerApplication
    {
        private static readonly Measurement measurement = new Measurement("CANalyzer");

        public Measurement Measurement => measurement;

        public Capl CAPL { get; } = new Capl();
    }

    public class Measurement
    {
        private readonly string application;

        public Measurement(string application)
        {
            this.application = application;
        }

        public event Action OnInit;

        public bool Running { get; private set; }

        /// <summary>
        /// Raises OnInit, where CAPL functions can be looked up, then runs.
        /// </summary>
        public void Start()
        {
            Console.WriteLine(application + " measurement started");
            OnInit?.Invoke();
            Running = true;
        }

        public void Stop()
        {
            Console.WriteLine(application + " measurement stopped");
            Running = false;
        }
    }

    public class Capl
    {
        public CaplFunction GetFunction(string name)
        {
            return new CaplFunction(name);
        }
    }

    public class CaplFunction
    {
        private readonly string name;

        public CaplFunction(string name)
        {
            this.name = name;
        }

        public void Call(params double[] values)
        {
            Console.WriteLine("CAPL " + name + "(" + string.Join(", ", values) + ")");
        }
    }
}
