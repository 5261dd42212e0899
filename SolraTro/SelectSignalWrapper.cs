/*
 * Shows a COM-visible dialog that lets a caller pick one CANoe signal or system variable from a
 * tree and returns its "::"-joined path. SelectSignal builds the form, wires the handlers, shows
 * it, fills the tree through late-bound COM calls to the CANoe application, then pumps messages
 * until a handler sets SelectionComplete. Choosing a leaf fills tbSignal. Double-click, Space or
 * Enter on a leaf, or the Select button, ends the wait and keeps that text. Cancel or closing the
 * window clears it, so the caller gets an empty string.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace SolraTro
{
    [ComVisible(true)]
    [ProgId("SolraTro.SelectSignalWrapper")]
    public class SelectSignalWrapper : Form
    {
        private TreeView treeView1;
        /// <summary>
        /// Polled by the message loop in SelectSignal; each handler that ends the dialog sets it.
        /// </summary>
        private bool SelectionComplete;
        /// <summary>
        /// Set only by Cancel, which has already closed the form, so SelectSignal does not call
        /// Close again.
        /// </summary>
        private bool m_dialogClosed;
        private Button bSelect;
        private Button bClose;
        private TextBox tbSignal;

        /// <summary>
        /// Created after the tree is filled, set on a confirmed leaf, and disposed before
        /// SelectSignal returns.
        /// </summary>
        private AutoResetEvent SignalSelectEvent;
        public string SelectSignal()
        {
            // Must run first, because every handler below attaches to controls created here.
            InitializeComponent();

            treeView1.PathSeparator = "::";
            treeView1.AfterSelect += new TreeViewEventHandler(NodeSelect);
            treeView1.DoubleClick += new EventHandler(NodeSelected);
            treeView1.KeyPress += new KeyPressEventHandler(treeView1_KeyPress);
            bSelect.Click += new EventHandler(FormClose);
            bClose.Click += new EventHandler(CloseButton);

            // Closing from the title bar goes through FormClose with FormClosedEventArgs, which
            // clears the text and ends the loop.
            FormClosed += FormClose;

            Show();
            LoadSignals();
            SignalSelectEvent = new AutoResetEvent(false);
            // Application.DoEvents lets the handlers run on this same thread while SelectSignal
            // keeps blocking its caller.
            while (!SelectionComplete)
            {
                System.Windows.Forms.Application.DoEvents();
            }
            // Read before Close, because Close raises FormClosed and FormClose then empties
            // tbSignal.
            string signalName = tbSignal.Text;
            if (!m_dialogClosed)
            {
                Close();
            }
            SignalSelectEvent.Dispose();
            return signalName;
        }


        private void LoadSignals()
        {

            List<string> signalsOrVariablesFullName = new List<string>();
            treeView1.Nodes.Clear();
            dynamic CanoeApp = null;
            try
            {
                // If CANoe cannot be reached, the error is shown and the tree stays empty.
                CanoeApp = Microsoft.VisualBasic.Interaction.CreateObject("CANoe.Application");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            if (CanoeApp != null)
            {
                try
                {
                    dynamic configuration = CanoeApp.Configuration;
                    if (configuration != null)
                    {
                        dynamic simulationSetup = configuration.SimulationSetup;
                        if (simulationSetup != null)
                        {
                            dynamic buses = simulationSetup.Buses;
                            if (buses != null)
                            {
                                // These COM collections are indexed from 1, so each loop runs
                                // 1..Count inclusive.
                                for (int i = 1; i <= buses.Count; i++)
                                {
                                    dynamic bus = buses[i];
                                    dynamic busNodes = bus.Nodes;
                                    for (int j = 1; j <= busNodes.Count; j++)
                                    {
                                        dynamic dev = busNodes[j];
                                        // Each device has its own try, so a device without usable
                                        // Inputs or Outputs is skipped instead of ending the scan.
                                        try
                                        {
                                            dynamic inputs = dev.Inputs;
                                            for (int k = 1; inputs != null && k <= inputs.Count; k++)
                                            {
                                                try
                                                {
                                                    // Prefixing "Signals::" makes every signal path
                                                    // start under a top-level "Signals" node.
                                                    signalsOrVariablesFullName.Add("Signals::" + inputs[k].FullName);
                                                }
                                                catch { }
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        try
                                        {
                                            dynamic outputs = dev.Outputs;
                                            for (int k = 1; outputs != null && k <= outputs.Count; k++)
                                            {
                                                try
                                                {
                                                    signalsOrVariablesFullName.Add("Signals::" + outputs[k].FullName);
                                                }
                                                catch { }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Unlike the bus scan, an error here stops the remaining namespaces; the outer
                    // catch shows it, and names collected so far still reach the tree.
                    dynamic system = CanoeApp.System;
                    if (system != null)
                    {
                        dynamic namespaces = system.Namespaces;
                        if (namespaces != null)
                        {
                            for (int i = 1; i <= namespaces.Count; i++)
                            {
                                dynamic systemNamespace = namespaces[i];
                                dynamic variables = systemNamespace.Variables;
                                for (int j = 1; j <= variables.Count; j++)
                                {
                                    signalsOrVariablesFullName.Add("Variables::" + variables[j].FullName);
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }



            }

          

            // Splits each name on "::" and walks or creates one child per part. For example,
            // "Variables::NS::Speed" gives Variables > NS > Speed. Nodes are keyed by their text,
            // so shared prefixes and duplicate names merge into one branch.
            TreeNode root = new TreeNode("Root");
            for (int i = 0; i != signalsOrVariablesFullName.Count; i++)
            {
                string[] nodes = signalsOrVariablesFullName[i].Split(new string[] { "::" }, StringSplitOptions.None);
                TreeNode current = root;
                for (int j = 0; j != nodes.Length; j++)
                {
                    string nodeName = nodes[j];
                    if (!current.Nodes.ContainsKey(nodeName))
                    {
                        current.Nodes.Add(nodeName, nodeName);
                    }
                    current = current.Nodes[nodeName];
                }
            }
            // Only the children of the helper root go into the TreeView, so "Root" never appears.
            for (int i = 0; i != root.Nodes.Count; i++)
            {
                treeView1.Nodes.Add(root.Nodes[i]);
            }

        }

        /// <summary>
        /// Runs on AfterSelect and only previews. A leaf's FullPath, joined with "::", goes into
        /// tbSignal. Branch nodes leave the text unchanged.
        /// </summary>
        private void NodeSelect(Object obj, EventArgs args)
        {
            TreeNode selectedNode = treeView1.SelectedNode;
            if (selectedNode != null)
            {
                if (selectedNode.Nodes != null)
                {
                    if (selectedNode.Nodes.Count == 0)
                    {
                        tbSignal.Text = selectedNode.FullPath;
                    }
                }
            }
        }

        /// <summary>
        /// Confirms a choice. The leaf check matches NodeSelect, but this also ends the wait in
        /// SelectSignal. Confirming a branch does nothing.
        /// </summary>
        private void NodeSelected(Object obj, EventArgs args)
        {
            TreeNode selectedNode = treeView1.SelectedNode;
            if (selectedNode != null)
            {
                if (selectedNode.Nodes != null)
                {
                    if (selectedNode.Nodes.Count == 0)
                    {
                        tbSignal.Text = selectedNode.FullPath;
                        SignalSelectEvent.Set();
                        SelectionComplete = true;
                    }
                }
            }
        }

        /// <summary>
        /// Space (32) or Enter (13) confirms the current node. The null arguments are fine because
        /// NodeSelected ignores them.
        /// </summary>
        private void treeView1_KeyPress(object sender, KeyPressEventArgs e)
        {

            if (e.KeyChar == Convert.ToChar(Keys.Space) || e.KeyChar == Convert.ToChar(Keys.Return))
            {
                NodeSelected(null, null);
            }
        }

        /// <summary>
        /// Shared by the Select button and FormClosed. Only the closed event carries
        /// FormClosedEventArgs, so Select keeps the current path (empty if no leaf was chosen) and
        /// closing the window clears it.
        /// </summary>
        private void FormClose(object sender, EventArgs e)
        {
            if (e is FormClosedEventArgs)
            {
                tbSignal.Text = "";
            }
            SelectionComplete = true;
        }

        /// <summary>
        /// The later FormClosed call to FormClose only clears the text again and sets the same
        /// flag.
        /// </summary>
        private void CloseButton(object sender, EventArgs e)
        {
            tbSignal.Text = "";
            SelectionComplete = true;
            m_dialogClosed = true;
            Close();
        }

        /// <summary>
        /// Subscribes a handler by name through reflection. It finds the event on the object's
        /// runtime type, then looks for a non-public instance method before a public one. It builds
        /// a delegate of the event's own type and invokes the add accessor. If either name is not
        /// found, the following calls throw.
        /// </summary>
        private void AddEvent(dynamic cEventObject, string sEvent, object cHandlerObject, string sHandler)
        {
            EventInfo cInfo = ((Type)cEventObject.GetType()).GetEvent(sEvent);
            Type tDelegateType = cInfo.EventHandlerType;

            MethodInfo cMethodInfo = cHandlerObject.GetType().GetMethod(sHandler, BindingFlags.Instance | BindingFlags.NonPublic);
            if (cMethodInfo == null)
            {
                cMethodInfo = cHandlerObject.GetType().GetMethod(sHandler);
            }
            Delegate eHandler = Delegate.CreateDelegate(tDelegateType, cHandlerObject, cMethodInfo);

            MethodInfo addHandler = cInfo.GetAddMethod();
            object[] addHandlerArgs = { eHandler };
            addHandler.Invoke(cEventObject, addHandlerArgs);
        }


        /// <summary>
        /// tbSignal is disabled, so a path can only come from the tree. The anchors let the tree
        /// stretch while the buttons stay at the top right.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.bSelect = new System.Windows.Forms.Button();
            this.bClose = new System.Windows.Forms.Button();
            this.tbSignal = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.Location = new System.Drawing.Point(12, 12);
            this.treeView1.Name = "treeView1";
            this.treeView1.PathSeparator = "::";
            this.treeView1.Size = new System.Drawing.Size(332, 252);
            this.treeView1.TabIndex = 7;
            // 
            // bSelect
            // 
            this.bSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSelect.Location = new System.Drawing.Point(352, 12);
            this.bSelect.Name = "bSelect";
            this.bSelect.Size = new System.Drawing.Size(75, 23);
            this.bSelect.TabIndex = 8;
            this.bSelect.Text = "Select";
            this.bSelect.UseVisualStyleBackColor = true;
            // 
            // bClose
            // 
            this.bClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bClose.Location = new System.Drawing.Point(352, 41);
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(75, 23);
            this.bClose.TabIndex = 9;
            this.bClose.Text = "Cancel";
            this.bClose.UseVisualStyleBackColor = true;
            // 
            // tbSignal
            // 
            this.tbSignal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSignal.Enabled = false;
            this.tbSignal.Location = new System.Drawing.Point(12, 270);
            this.tbSignal.Name = "tbSignal";
            this.tbSignal.Size = new System.Drawing.Size(332, 20);
            this.tbSignal.TabIndex = 10;
            // 
            // SelectSignalWrapper
            // 
            this.ClientSize = new System.Drawing.Size(437, 302);
            this.Controls.Add(this.tbSignal);
            this.Controls.Add(this.bClose);
            this.Controls.Add(this.bSelect);
            this.Controls.Add(this.treeView1);
            this.MinimumSize = new System.Drawing.Size(349, 274);
            this.Name = "SelectSignalWrapper";
            this.ShowIcon = false;
            this.Text = "CANoe Signal Selector";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
