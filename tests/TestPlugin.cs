/*
 * A minimal Plugin that appends each SDK callback's argument, or a marker, to Calls so the tests
 * can compare the exact sequence, and throws Failure instead when it is set.
 */
namespace Alredor.Ssm.Sdk.Extension.Tests
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Windows.Forms;

    using Alredor.Ssm.Common.Types.Events;
    using Alredor.Ssm.Common.Types.Media;
    using Alredor.Ssm.Common.Types.Units;
    using Alredor.Ssm.Sdk.Extension.Services;

    /// <summary>
    /// The plugin author's part: records what the SDK calls.
    /// </summary>
    public class TestPlugin : Plugin
    {
        public readonly List<object> Calls = new List<object>();
        public Exception Failure;

        [Import]
        public ExtensionDataService DataService { get; set; }

        [Import]
        public ExtensionMediaService MediaService { get; set; }

        public override PluginDescriptor Descriptor
        {
            get { return new PluginDescriptor("Test", new Version(1, 2), new PluginVendor { Name = "Alredor" }, "Records calls"); }
        }

        protected override void StartPlugin() { this.Record("start"); }
        protected override void StopPlugin() { this.Record("stop"); }
        protected override void OnEventReceived(SsmEvent ssmEvent) { this.Record(ssmEvent); }
        protected override void OnMediaReceived(SsmMedia ssmMedia) { this.Record(ssmMedia); }
        protected override void OnSsmUnitSelected(SsmUnit ssmUnit) { this.Record(ssmUnit); }

        public override void SetData(string id, string password, string ip, string port, string customizingText)
        {
            // The five values are joined with spaces into one entry, so each SetData call adds
            // exactly one record.
            this.Record(string.Join(" ", id, password, ip, port, customizingText));
        }

        public DragEventArgs Drag(object data)
        {
            // Data that is not an IDataObject is wrapped in a DataObject. The effect starts as
            // None with Copy allowed, so a Copy afterwards comes from OnDragOver, and the same
            // args then go to OnDragDrop.
            var args = new DragEventArgs(data as IDataObject ?? new DataObject(data), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            this.OnDragOver(args);
            this.OnDragDrop(args);
            return args;
        }

        protected override void Dispose(bool disposing)
        {
            // Added directly rather than through Record, so Failure never blocks disposal and
            // every call is logged.
            this.Calls.Add("dispose");
            base.Dispose(disposing);
        }

        private void Record(object call)
        {
            // Throwing before adding means a failed call leaves no record; a failing Start, for
            // example, leaves Calls empty.
            if (this.Failure != null)
            {
                throw this.Failure;
            }

            this.Calls.Add(call);
        }
    }
}
