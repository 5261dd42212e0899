// Stand-in for the CANoe and CANalyzer automation servers, which run only on Windows and can't
// be had here. Only the members that the libraries call are here: a measurement that starts and
// stops, and CAPL functions whose calls are written as lines to standard output. As with the
// real programs, every client of one ProgId sees the same running application and measurement.
// The CANoe one also has the open configuration's signals and system variables.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Applications
{
    [ProgId("CANoe.Application")]
    public class CANoeApplication
    {
        private static readonly Measurement measurement = new Measurement("CANoe");

        /// <summary>
        /// Loads the open configuration: the file that CANOE_CONFIG names, one entry a line, such as
        /// "input CAN1::Engine::EngineSpeed", "output CAN1::Engine::EngineTemp" or "variable Test::Voltage".
        /// A signal's name starts with its bus and node, a variable's with its namespace.
        /// </summary>
        public CANoeApplication()
        {
            string path = Environment.GetEnvironmentVariable("CANOE_CONFIG");
            foreach (string line in path == null ? new string[0] : File.ReadAllLines(path))
            {
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length != 2)
                {
                    continue;
                }
                string[] parts = words[1].Split(new[] { "::" }, StringSplitOptions.None);
                switch (words[0])
                {
                    case "input":
                        Configuration.SimulationSetup.Buses.Get(parts[0]).Nodes.Get(parts[1]).Inputs.Get(words[1]);
                        break;
                    case "output":
                        Configuration.SimulationSetup.Buses.Get(parts[0]).Nodes.Get(parts[1]).Outputs.Get(words[1]);
                        break;
                    case "variable":
                        System.Namespaces.Get(parts[0]).Variables.Get(words[1]);
                        break;
                }
            }
        }

        public Measurement Measurement => measurement;

        public Capl CAPL { get; } = new Capl();

        public Configuration Configuration { get; } = new Configuration();

        public SystemVariables System { get; } = new SystemVariables();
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

    public class Configuration
    {
        public SimulationSetup SimulationSetup { get; } = new SimulationSetup();
    }

    public class SimulationSetup
    {
        public Items<Bus> Buses { get; } = new Items<Bus>();
    }

    public class Bus : Item
    {
        public Items<Node> Nodes { get; } = new Items<Node>();
    }

    public class Node : Item
    {
        public Items<Item> Inputs { get; } = new Items<Item>();

        public Items<Item> Outputs { get; } = new Items<Item>();
    }

    public class SystemVariables
    {
        public Items<Namespace> Namespaces { get; } = new Items<Namespace>();
    }

    public class Namespace : Item
    {
        public Items<Item> Variables { get; } = new Items<Item>();
    }

    public class Item
    {
        public string FullName { get; internal set; }
    }

    /// <summary>
    /// A collection as the automation servers hand them out: counted, and indexed from 1.
    /// </summary>
    public class Items<T> where T : Item, new()
    {
        private readonly List<T> items = new List<T>();

        public int Count => items.Count;

        public T this[int index] => items[index - 1];

        /// <summary>
        /// The item of that name, added when there is none.
        /// </summary>
        internal T Get(string name)
        {
            T item = items.Find(each => each.FullName == name);
            if (item == null)
            {
                item = new T { FullName = name };
                items.Add(item);
            }
            return item;
        }
    }
}
