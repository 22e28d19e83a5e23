/*
 * xUnit tests that check the contract Plugin keeps with a host, using TestPlugin's record of
 * calls. Compose builds a fresh MEF container over the test assembly and the host assembly, so
 * plugins and host services are matched through composition and no parts are shared between tests.
 * The tests pin down the order and cancellation of start and stop events, how failures are
 * wrapped, when events and media are dropped, how a drop picks its unit, and how disposal reaches
 * the plugin.
 */
namespace Alredor.Ssm.Sdk.Extension.Tests
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition.Hosting;
    using System.Linq;
    using System.Windows.Forms;

    using Alredor.Ssm.Common.Types.Events;
    using Alredor.Ssm.Common.Types.Media;
    using Alredor.Ssm.Common.Types.Units;
    using Alredor.Ssm.Sdk.Extension.Services;
    using Xunit;

    public class PluginTests
    {
        private static CompositionContainer Compose()
        {
            return new CompositionContainer(new AggregateCatalog(
                new AssemblyCatalog(typeof(TestPlugin).Assembly),
                new AssemblyCatalog(typeof(Host.HostDataService).Assembly)));
        }

        [Fact]
        public void HostFindsPluginThroughMefAndDocksIt()
        {
            // Single also proves that the two assemblies export exactly one Plugin.
            var plugin = Compose().GetExportedValues<Plugin>().Single();
            using (var form = new Form())
            {
                form.Controls.Add(plugin);
                Assert.IsType<TestPlugin>(plugin);
                // TestPlugin sets neither Dock nor AllowDrop, so both are expected from Plugin
                // itself.
                Assert.Equal(DockStyle.Fill, plugin.Dock);
                Assert.True(plugin.AllowDrop);
            }
        }

        [Fact]
        public void DescriptorAndPathDescribeThePlugin()
        {
            var plugin = new TestPlugin();
            Assert.Equal("Test", plugin.Descriptor.Name);
            Assert.Equal(new Version(1, 2), plugin.Descriptor.Version);
            Assert.Equal("Alredor", plugin.Descriptor.Vendor.Name);
            Assert.Equal(typeof(TestPlugin).Assembly.Location, plugin.Path);
            // A descriptor made from a name alone leaves Version null, and a blank name is
            // rejected.
            Assert.Null(new PluginDescriptor("Name only").Version);
            Assert.Throws<ArgumentException>(() => new PluginDescriptor(" "));
        }

        [Fact]
        public void StartAndStopRaiseTheirEvents()
        {
            var plugin = new TestPlugin();
            var raised = new List<string>();
            EventHandler<PluginCancelEventArgs> beforeStart = (s, e) => raised.Add("before start " + e.Descriptor.Name);
            plugin.BeforePluginStart += beforeStart;
            plugin.PluginStarted += (s, e) => raised.Add("started");
            plugin.BeforePluginStop += (s, e) => raised.Add("before stop");
            plugin.PluginStopped += (s, e) => raised.Add("stopped");

            plugin.Start();
            Assert.True(plugin.IsStarted);
            plugin.Stop();
            Assert.False(plugin.IsStarted);
            // After the handler is removed, the next Start raises only PluginStarted, so the list
            // ends with a lone started. The name in the first entry shows that the event args
            // carry this plugin's descriptor.
            plugin.BeforePluginStart -= beforeStart;
            plugin.Start();

            Assert.Equal(new[] { "before start Test", "started", "before stop", "stopped", "started" }, raised);
            Assert.Equal(new object[] { "start", "stop", "start" }, plugin.Calls);
        }

        [Fact]
        public void HostHandsConnectionDataToThePlugin()
        {
            var plugin = Compose().GetExportedValue<Plugin>();
            plugin.SetData("admin", "secret", "127.0.0.1", "8000", "text");
            Assert.Equal(new object[] { "admin secret 127.0.0.1 8000 text" }, ((TestPlugin)plugin).Calls);
        }

        [Fact]
        public void EventsAndMediaReachAStartedPlugin()
        {
            var plugin = new TestPlugin();
            var ssmEvent = new SsmEvent { Description = "door" };
            var ssmMedia = new SsmMedia();
            plugin.Start();
            plugin.OnEvent(ssmEvent);
            plugin.OnMedia(ssmMedia);
            // SsmEvent and SsmMedia don't override Equals, so this checks that the very instances
            // passed in reached the overrides.
            Assert.Equal(new object[] { "start", ssmEvent, ssmMedia }, plugin.Calls);
        }

        [Fact]
        public void DroppedUnitIsSelected()
        {
            var camera = new SsmCamera();
            var plugin = new TestPlugin();
            // Drag wraps the bare camera in a DataObject; the effect comes back as Copy and the
            // camera reaches OnSsmUnitSelected.
            Assert.Equal(DragDropEffects.Copy, plugin.Drag(camera).Effect);
            Assert.Equal(new object[] { camera }, plugin.Calls);
        }

        [Fact]
        public void PluginImportsTheHostsServices()
        {
            var container = Compose();
            var plugin = (TestPlugin)container.GetExportedValue<Plugin>();
            Assert.IsType<Host.HostDataService>(plugin.DataService);
            Assert.IsType<Host.HostMediaService>(plugin.MediaService);
            // The two are the same instance, so one container shares its data service between the
            // host and the plugin.
            Assert.Same(container.GetExportedValue<ExtensionDataService>(), plugin.DataService);
        }

        [Fact]
        public void DisposeReachesThePlugin()
        {
            var plugin = new TestPlugin();
            var form = new Form();
            form.Controls.Add(plugin);
            // Disposing the form disposes its child controls, which reaches the plugin's
            // Dispose(bool).
            form.Dispose();
            Assert.Equal(new object[] { "dispose" }, plugin.Calls);

            plugin = new TestPlugin();
            ((Control)plugin).Dispose();
            ((IDisposable)plugin).Dispose();
            // Each of the two Dispose calls reaches Dispose(bool), so two records are expected.
            Assert.Equal(new object[] { "dispose", "dispose" }, plugin.Calls);
        }

        [Fact]
        public void CancelledOrSilentStartAndStopChangeNothingElse()
        {
            var plugin = new TestPlugin();
            var raised = 0;
            plugin.BeforePluginStart += (s, e) => e.Cancel = true;
            plugin.BeforePluginStop += (s, e) => e.Cancel = true;
            plugin.PluginStarted += (s, e) => raised++;
            plugin.PluginStopped += (s, e) => raised++;

            // Trace: the cancelled Start does nothing. The first silent Start skips the
            // before-event and runs StartPlugin, while the second finds the plugin started and
            // does nothing. The cancelled Stop leaves it started. The first silent Stop runs
            // StopPlugin and the second does nothing. Silent calls raise no PluginStarted or
            // PluginStopped, so raised stays 0.
            plugin.Start();
            Assert.False(plugin.IsStarted);
            plugin.Start(raiseEvent: false);
            plugin.Start(raiseEvent: false);
            plugin.Stop();
            Assert.True(plugin.IsStarted);
            plugin.Stop(raiseEvent: false);
            plugin.Stop(raiseEvent: false);

            Assert.False(plugin.IsStarted);
            Assert.Equal(0, raised);
            Assert.Equal(new object[] { "start", "stop" }, plugin.Calls);
        }

        [Fact]
        public void StartWrapsFailuresAndStopLetsThemThrough()
        {
            var plugin = new TestPlugin { Failure = new InvalidOperationException("start") };
            // Assert.Throws needs the exact type, so the failure must come back as a plain
            // Exception with this message, not as the InvalidOperationException that StartPlugin
            // threw.
            var thrown = Assert.Throws<Exception>(() => plugin.Start());
            Assert.Equal("[Plugin] Exception in Start", thrown.Message);
            Assert.False(plugin.IsStarted);

            plugin.Failure = null;
            plugin.Start();
            plugin.Failure = new InvalidOperationException("stop");
            // Stop rethrows the same instance unwrapped, and the plugin stays started.
            Assert.Same(plugin.Failure, Assert.Throws<InvalidOperationException>(() => plugin.Stop()));
            Assert.True(plugin.IsStarted);

            // Failure is still set and the plugin is started, so both overrides throw and each
            // failure comes back wrapped with its hook's name.
            Assert.Equal("[Plugin] Exception in OnEventReceived", Assert.Throws<Exception>(() => plugin.OnEvent(new SsmEvent())).Message);
            Assert.Equal("[Plugin] Exception in OnMediaReceived", Assert.Throws<Exception>(() => plugin.OnMedia(new SsmMedia())).Message);
        }

        [Fact]
        public void EventsAndMediaOutsideARunAndNullAreDropped()
        {
            var plugin = new TestPlugin();
            plugin.OnEvent(new SsmEvent());
            plugin.OnMedia(new SsmMedia());
            plugin.Start();
            // Null input is dropped even while the plugin is started, as are events and media
            // before Start and after Stop.
            plugin.OnEvent(null);
            plugin.OnMedia(null);
            plugin.Stop();
            plugin.OnEvent(new SsmEvent());
            plugin.OnMedia(new SsmMedia());
            Assert.Equal(new object[] { "start", "stop" }, plugin.Calls);
        }

        [Fact]
        public void DropPrefersSiteThenDeviceAndIgnoresOtherData()
        {
            var site = new SsmSite();
            var device = new SsmDevice();
            var data = new DataObject();
            // DataObject.SetData(object) stores each value under its type's name, so the camera,
            // the device and later the site sit side by side in one object.
            data.SetData(new SsmCamera());
            data.SetData(device);
            var plugin = new TestPlugin();
            plugin.Drag(data);
            data.SetData(site);
            plugin.Drag(data);
            // With a device and a camera, the device wins; once a site is added, the site wins;
            // plain text gets no effect and no call.
            Assert.Equal(DragDropEffects.None, plugin.Drag("text").Effect);
            Assert.Equal(new object[] { device, site }, plugin.Calls);
        }
    }
}
