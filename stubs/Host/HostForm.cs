// Stand-in for the SSM host program's main window, which can't be had here: lists the units to
// drag, docks each plugin, hands it the connection settings, starts, feeds and stops it.
namespace Alredor.Ssm.Host
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Windows.Forms;

    using Alredor.Ssm.Common.Types.Events;
    using Alredor.Ssm.Common.Types.Media;
    using Alredor.Ssm.Common.Types.Units;
    using Alredor.Ssm.Sdk.Extension;
    using Alredor.Ssm.Sdk.Extension.Services;

    /// <summary>
    /// The host's main window.
    /// </summary>
    public class HostForm : Form
    {
        private readonly List<Plugin> plugins;
        private readonly TextBox eventText = new TextBox { Width = 300 };

        /// <summary>
        /// Initializes a new instance of the <see cref="HostForm"/> class.
        /// </summary>
        /// <param name="plugins">The plugins to embed.</param>
        /// <param name="dataService">The service whose units the user drags onto the plugins.</param>
        public HostForm(List<Plugin> plugins, ExtensionDataService dataService)
        {
            this.plugins = plugins;
            this.Text = "SSM Host (stand-in)";
            this.Size = new System.Drawing.Size(900, 600);

            var tabs = new TabControl { Dock = DockStyle.Fill };
            foreach (var plugin in plugins)
            {
                var page = new TabPage(plugin.Descriptor.Name + " " + plugin.Descriptor.Version);
                page.Controls.Add(plugin);
                tabs.TabPages.Add(page);
            }

            var units = new TreeView { Dock = DockStyle.Left, Width = 220 };
            AddUnits(units, "Sites", dataService.GetSites());
            AddUnits(units, "Devices", dataService.GetDevices());
            AddUnits(units, "Cameras", dataService.GetCameras());
            units.ExpandAll();
            units.ItemDrag += (sender, e) =>
            {
                var unit = ((TreeNode)e.Item).Tag;
                if (unit != null)
                {
                    units.DoDragDrop(unit, DragDropEffects.Copy);
                }
            };

            var sendEvent = new Button { Text = "Send event", AutoSize = true };
            sendEvent.Click += (sender, e) => plugins.ForEach(p => p.OnEvent(new SsmEvent { Description = this.eventText.Text }));
            var sendFrame = new Button { Text = "Send frame", AutoSize = true };
            sendFrame.Click += (sender, e) => plugins.ForEach(p => p.OnMedia(new SsmMedia()));
            var feed = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            feed.Controls.AddRange(new Control[] { this.eventText, sendEvent, sendFrame });

            this.Controls.AddRange(new Control[] { tabs, units, feed });
        }

        /// <summary>
        /// Hands each plugin the connection settings and starts it.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            var settings = ConfigurationManager.AppSettings;
            foreach (var plugin in this.plugins)
            {
                plugin.SetData(settings["Id"], settings["Password"], settings["Ip"], settings["Port"], settings["CustomizingText"]);
                plugin.Start();
                Console.WriteLine("[Host] started {0}", plugin.Descriptor.Name);
            }
        }

        /// <summary>
        /// Stops and disposes each plugin.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            foreach (var plugin in this.plugins)
            {
                plugin.Stop();
                Console.WriteLine("[Host] stopped {0}", plugin.Descriptor.Name);
                plugin.Dispose();
            }

            base.OnFormClosed(e);
        }

        private static void AddUnits(TreeView tree, string title, IEnumerable<SsmUnit> units)
        {
            var group = tree.Nodes.Add(title);
            foreach (var unit in units)
            {
                group.Nodes.Add(new TreeNode(unit.Name) { Tag = unit });
            }
        }
    }
}
