/*
 * Opens the signal selector on a small temporary configuration and checks what SelectSignal
 * returns for a pick, a cancel and a closed window. Select schedules the user's action on a
 * Windows Forms timer, which ticks only while a message loop runs on this thread, so the action
 * happens while SelectSignal waits. Node finds tree nodes by name, so a test can check the layout
 * before it acts.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SolraTro;
using Xunit;

namespace Tests
{
    public class SelectorTests
    {
        /// <summary>
        /// Opens the selector on a configuration of two signals and a variable, lets the user act
        /// once the window is up, and returns the pick.
        /// </summary>
        private static string Select(Action<SelectSignalWrapper, TreeView> user)
        {
            string config = Path.GetTempFileName();
            // The tests expect the signals under Signals, CAN1, Engine and the variable under
            // Variables, Test.
            File.WriteAllLines(config, new[] { "input CAN1::Engine::EngineSpeed", "output CAN1::Engine::EngineTemp", "variable Test::Voltage" });
            Environment.SetEnvironmentVariable("CANOE_CONFIG", config);
            SelectSignalWrapper window = new SelectSignalWrapper();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, args) =>
            {
                // Stopped first so that the user action runs only once.
                timer.Stop();
                user(window, (TreeView)window.Controls["treeView1"]);
            };
            timer.Start();
            try
            {
                return window.SelectSignal();
            }
            finally
            {
                // Done in finally so that a failing test leaves no configuration behind.
                Environment.SetEnvironmentVariable("CANOE_CONFIG", null);
                File.Delete(config);
            }
        }

        private static TreeNode Node(TreeView tree, params string[] path)
        {
            TreeNodeCollection nodes = tree.Nodes;
            TreeNode node = null;
            foreach (string name in path)
            {
                // The string indexer matches a node's Name key; a missing step fails the
                // assertion.
                node = nodes[name];
                Assert.NotNull(node);
                nodes = node.Nodes;
            }
            return node;
        }

        [Fact]
        public void PickedLeafReturnsItsPath()
        {
            string picked = Select((window, tree) =>
            {
                Assert.NotNull(Node(tree, "Signals", "CAN1", "Engine", "EngineSpeed"));
                tree.SelectedNode = Node(tree, "Variables", "Test", "Voltage");
                ((Button)window.Controls["bSelect"]).PerformClick();
            });

            // The path from the root is joined with "::", so Variables, Test, Voltage gives this
            // string.
            Assert.Equal("Variables::Test::Voltage", picked);
        }

        [Fact]
        public void CancelReturnsNothing()
        {
            string picked = Select((window, tree) =>
            {
                tree.SelectedNode = Node(tree, "Signals", "CAN1", "Engine", "EngineTemp");
                ((Button)window.Controls["bClose"]).PerformClick();
            });

            Assert.Equal("", picked);
        }

        [Fact]
        public void ClosingTheWindowReturnsNothing()
        {
            string picked = Select((window, tree) =>
            {
                // A selected node still gives an empty result when the window is closed without
                // the select button.
                tree.SelectedNode = Node(tree, "Signals", "CAN1", "Engine", "EngineTemp");
                window.Close();
            });

            Assert.Equal("", picked);
        }
    }
}
