// Plays the calling test program's part: creates one of the libraries' classes, then calls its
// public methods as standard input names them, one a line with its numbers, and prints what each
// returns; or opens the signal selector and prints the pick.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Example
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            object bridge;
            switch (args.FirstOrDefault())
            {
                case "canoe":
                    bridge = new Capl_CANoe_6_0.CaplBinder();
                    break;
                case "canalyzer":
                    bridge = new CanAnalyser6_0_50.CaplAnalyzer();
                    break;
                case "select":
                    Console.WriteLine(new SolraTro.SelectSignalWrapper().SelectSignal());
                    return 0;
                default:
                    Console.Error.WriteLine("usage: Example canoe|canalyzer|select");
                    return 2;
            }

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                MethodInfo method = bridge.GetType().GetMethod(words[0]);
                if (method == null)
                {
                    Console.Error.WriteLine("no such method: " + words[0]);
                    continue;
                }
                object[] values = words.Skip(1).Select(word => (object)double.Parse(word, CultureInfo.InvariantCulture)).ToArray();
                object result = method.Invoke(bridge, values);
                if (method.ReturnType != typeof(void))
                {
                    Console.WriteLine(result);
                }
            }
            return 0;
        }
    }
}
