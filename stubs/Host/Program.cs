// Stand-in for the SSM host program, which can't be had here: it loads the plugins of a folder
// through MEF and shows them in its window.
namespace Alredor.Ssm.Host
{
    using System;
    using System.ComponentModel.Composition.Hosting;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using Alredor.Ssm.Sdk.Extension;
    using Alredor.Ssm.Sdk.Extension.Services;

    /// <summary>
    /// Starts the host: <c>Host.exe PLUGIN-FOLDER</c>.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Composes the plugins of the folder with the host's own services and runs the window.
        /// </summary>
        /// <param name="args">The folder that holds the plugin assemblies.</param>
        [STAThread]
        public static void Main(string[] args)
        {
            var folder = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
            var catalog = new AggregateCatalog(
                new DirectoryCatalog(folder),
                new AssemblyCatalog(typeof(Program).Assembly));

            using (var container = new CompositionContainer(catalog))
            {
                var plugins = container.GetExportedValues<Plugin>().ToList();
                Console.WriteLine("[Host] {0} plugin(s) in {1}", plugins.Count, folder);
                Application.EnableVisualStyles();
                Application.Run(new HostForm(plugins, container.GetExportedValue<ExtensionDataService>()));
            }
        }
    }
}
