namespace Alredor.Ssm.Sdk.Extension
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    using Alredor.Ssm.Common.Types.Events;
    using Alredor.Ssm.Common.Types.Media;
    using Alredor.Ssm.Common.Types.Units;

    using System.ComponentModel.Composition;

    /// <summary>
    /// Creates a Plugin Window that gets loaded into ViewPoint and is used for embedding various plugin features with limited user interface
    /// These Plugins are embedded in the Main Window and receive Real time Events and Video
    /// </summary>
    [InheritedExport]
    public abstract class Plugin : Control, IDisposable
    {
        private EventHandler<PluginCancelEventArgs> beforePluginStart;
        private EventHandler<PluginCancelEventArgs> beforePluginStop;
        private EventHandler<PluginEventArgs> pluginStarted;
        private EventHandler<PluginEventArgs> pluginStopped;
        private bool isStarted;
        public abstract PluginDescriptor Descriptor { get; }

        protected abstract void StartPlugin();
        protected abstract void StopPlugin();
        protected abstract void OnEventReceived(SsmEvent ssmEvent);
        protected abstract void OnMediaReceived(SsmMedia ssmMedia);
        public abstract void SetData(string id, string password, string ip, string port, string customizingText);
        protected abstract void OnSsmUnitSelected(SsmUnit ssmUnit);

        /// <summary>
        /// Gets the location of the assembly that contains the plugin
        /// </summary>
        public string Path
        {
            get
            {
                // This is the file of the assembly that defines the concrete subclass, not of the
                // assembly holding this base class.
                var assembly = Assembly.GetAssembly(this.GetType());
                return assembly.Location;
            }
        }

        /// <summary>
        /// Start the Plugin.
        /// Must be called only after creating a Plugin.
        /// Can receive Events and Display only after Start.
        /// </summary>
        /// <param name="raiseEvent">Parameter that points whether to raise an event</param>
        /// <exception cref="Exception">Occurs when there is a problem in start
        /// Can receive Events and Display only after Start</exception> 
        public void Start(bool raiseEvent = true)
        {
            try
            {
                // Calling Start on a plugin that is already started does nothing, and no events
                // are raised.
                if (!isStarted)
                {
                    var pluginEventArgs = new PluginCancelEventArgs(Descriptor);

                    // With raiseEvent false the before-start handlers are skipped, so nothing can
                    // cancel the start.
                    if (raiseEvent)
                    {
                        OnBeforePluginStart(pluginEventArgs);
                    }

                    if (!pluginEventArgs.Cancel)
                    {
                        // Call internal method used for display
                        this.StartPlugin();

                        // The flag is set only after StartPlugin returns, so if StartPlugin
                        // throws, the plugin stays stopped and a later Start runs it again.
                        isStarted = true;

                        if (raiseEvent)
                        {
                            OnPluginStarted(new PluginEventArgs(Descriptor));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Every failure, including a throw from a handler, is replaced by a bare Exception
                // with no inner exception, so the original type and stack are lost.
                throw new Exception("[Plugin] Exception in Start");
            }
        }

        /// <summary>
        /// Stop the Plugin.
        /// </summary>
        public void Stop(bool raiseEvent = true)
        {
            // Unlike Start, Stop has no wrapping catch, so exceptions from StopPlugin reach the
            // caller unchanged.
            if (isStarted)
            {
                var pluginEventArgs = new PluginCancelEventArgs(Descriptor);

                if (raiseEvent)
                {
                    OnBeforePluginStop(pluginEventArgs);
                }

                if (!pluginEventArgs.Cancel)
                {
                    // Call internal method used for Termination
                    StopPlugin();

                    // Cleared only after StopPlugin succeeds; if StopPlugin throws, IsStarted
                    // stays true.
                    isStarted = false;

                    if (raiseEvent)
                    {
                        OnPluginStopped(new PluginEventArgs(Descriptor));
                    }
                }
            }
        }

        /// <summary>
        /// Method used to receive System related Events in the Host
        /// </summary>
        /// <param name="eventObj">SSM Event Object that has information about the event</param>        
        public void OnEvent(SsmEvent eventObj)
        {
            try
            {
                // Events that arrive before Start or after Stop are dropped silently, as are null
                // events.
                if (isStarted && eventObj != null)
                {
                    this.OnEventReceived(eventObj);
                }
            }
            catch (Exception)
            {
                throw new Exception("[Plugin] Exception in OnEventReceived");
            }
        }

        /// <summary>
        /// Method used to receive Real Time MediaEvents in the Host
        /// </summary>
        /// <param name="medObj">SSM Media Object that has information about the video coming from server</param>
        public void OnMedia(SsmMedia medObj)
        {
            try
            {
                // Media is forwarded only while started; null media is ignored.
                if (isStarted && medObj != null)
                {
                    OnMediaReceived(medObj);
                }
            }
            catch (Exception)
            {
                throw new Exception("[Plugin] Exception in OnMediaReceived");
            }
        }

        /// <summary>
        /// Method called from Extension Infrastructure on Plugin.Drag Drop()
        /// </summary>
        /// <param name="sender">Object of the Sender</param>
        /// <param name="args">Drag Event Arguments</param>
        private void OnPluginDragDrop(object sender, DragEventArgs args)
        {
            Trace.WriteLine("[Plugin] Plugin Drag Drop Executed!!");

            SsmUnit ssmUnit = null;

            // When the data holds more than one of these types, the first match wins: site, then
            // device, then camera.
            if (args.Data.GetDataPresent(typeof(SsmSite)))
            {
                ssmUnit = args.Data.GetData(typeof(SsmSite)) as SsmSite;
            }
            else if (args.Data.GetDataPresent(typeof(SsmDevice)))
            {
                ssmUnit = args.Data.GetData(typeof(SsmDevice)) as SsmDevice;
            }
            else if (args.Data.GetDataPresent(typeof(SsmCamera)))
            {
                ssmUnit = args.Data.GetData(typeof(SsmCamera)) as SsmCamera;
            }

            // Drops that carry none of the three unit types are ignored.
            if (ssmUnit != null)
            {
               OnSsmUnitSelected(ssmUnit);
            }           
        }

        /// <summary>
        /// Method called from Extension Infrastructure on Plugin.Drag Over()
        /// </summary>
        /// <param name="sender">Object of the Sender</param>
        /// <param name="args">Drag Event Arguments</param>
        private void OnPluginDragOver(object sender, DragEventArgs args)
        {
            if (args.Data.GetDataPresent(typeof(SsmSite)))
            {
                // The Copy flag is OR'd onto the current effect; when no unit type is present, the
                // effect is left as it was.
                args.Effect |= DragDropEffects.Copy;
            }
            else if (args.Data.GetDataPresent(typeof(SsmDevice)))
            {
                args.Effect |= DragDropEffects.Copy;
            }
            else if (args.Data.GetDataPresent(typeof(SsmCamera)))
            {
                args.Effect |= DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Called when Plugin on Start.
        /// </summary>
        /// <param name="e">Event args</param>
        private void OnBeforePluginStart(PluginCancelEventArgs e)
        {
            try
            {
                // The delegate is copied to a local first, so a concurrent remove cannot null it
                // between the check and the call.
                var handler = beforePluginStart;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception)
            {
                // The handler's exception is replaced here, and Start then replaces it again with
                // its own message.
                throw new Exception("[Plugin]Exception in On Before Plugin Start");
            }
        }

        /// <summary>
        /// Called when Plugin on Stop.
        /// </summary>
        /// <param name="e">Event arguments</param>
        private void OnBeforePluginStop(PluginCancelEventArgs e)
        {
            try
            {
                var handler = beforePluginStop;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception)
            {
                throw new Exception("[Plugin] On Before Plugin Stop");
            }
        }

        /// <summary>
        /// Called when Plugin Has been Started
        /// </summary>        
        private void OnPluginStarted(PluginEventArgs e)
        {
            try
            {
                var handler = pluginStarted;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception)
            {
                throw new Exception("[Plugin] Exception in On Plugin Started");
            }
        }

        /// <summary>
        /// Called when Plugin Has been Stopped
        /// </summary>
        private void OnPluginStopped(PluginEventArgs e)
        {
            try
            {
                var handler = pluginStopped;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception)
            {
                throw new Exception("[Plugin] Exception in On Plugin Stopped");
            }
        }

        #region Public intefaces

        /// <summary>
        /// This is Used to Identify Whether Plugin is Started or Not
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is started; otherwise, <c>false</c>.
        /// </value>
        public bool IsStarted
        {
            get { return isStarted; }
        }

        /// <summary>
        /// Occurs when [before plugin start].
        /// </summary>
        public event EventHandler<PluginCancelEventArgs> BeforePluginStart
        {
            add
            {
                EventHandler<PluginCancelEventArgs> snapshot;
                // Lock-free add: combine with the snapshot, then publish it only if the field
                // still holds that snapshot; otherwise retry with the newer value.
                EventHandler<PluginCancelEventArgs> current = this.beforePluginStart;
                do
                {
                    snapshot = current;
                    EventHandler<PluginCancelEventArgs> combined = (EventHandler<PluginCancelEventArgs>)Delegate.Combine(snapshot, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.beforePluginStart, combined, snapshot);

                }
                while (current != snapshot);
            }
            remove
            {
                EventHandler<PluginCancelEventArgs> snapshot;
                // Same compare-and-swap loop as add, so a remove that races with another add or
                // remove is not lost.
                EventHandler<PluginCancelEventArgs> current = this.beforePluginStart;
                do
                {
                    snapshot = current;
                    EventHandler<PluginCancelEventArgs> remaining = (EventHandler<PluginCancelEventArgs>)Delegate.Remove(snapshot, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.beforePluginStart, remaining, snapshot);

                }
                while (current != snapshot);
            }
        }

        /// <summary>
        /// Occurs when [before plugin stop].
        /// </summary>
        public event EventHandler<PluginCancelEventArgs> BeforePluginStop
        {
            add
            {
                EventHandler<PluginCancelEventArgs> snapshot;
                EventHandler<PluginCancelEventArgs> current = this.beforePluginStop;
                do
                {
                    snapshot = current;
                    // Same retry loop as BeforePluginStart, applied to the stop event.
                    EventHandler<PluginCancelEventArgs> combined = (EventHandler<PluginCancelEventArgs>)Delegate.Combine(snapshot, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.beforePluginStop, combined, snapshot);
                }
                while (current != snapshot);
            }
            remove
            {
                EventHandler<PluginCancelEventArgs> snapshot;
                EventHandler<PluginCancelEventArgs> current = this.beforePluginStop;
                do
                {
                    snapshot = current;
                    EventHandler<PluginCancelEventArgs> remaining = (EventHandler<PluginCancelEventArgs>)Delegate.Remove(snapshot, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.beforePluginStop, remaining, snapshot);
                }
                while (current != snapshot);
            }
        }

        /// <summary>
        /// Occurs when [plugin started].
        /// </summary>
        public event EventHandler<PluginEventArgs> PluginStarted
        {
            add
            {
                EventHandler<PluginEventArgs> snapshot;
                EventHandler<PluginEventArgs> current = this.pluginStarted;
                do
                {
                    snapshot = current;
                    // Same retry loop as BeforePluginStart, applied to the started event.
                    EventHandler<PluginEventArgs> combined = (EventHandler<PluginEventArgs>)Delegate.Combine(snapshot, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.pluginStarted, combined, snapshot);

                }
                while (current != snapshot);
            }
            remove
            {
                EventHandler<PluginEventArgs> snapshot;
                EventHandler<PluginEventArgs> current = this.pluginStarted;
                do
                {
                    snapshot = current;
                    EventHandler<PluginEventArgs> remaining = (EventHandler<PluginEventArgs>)Delegate.Remove(snapshot, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.pluginStarted, remaining, snapshot);
                }
                while (current != snapshot);
            }
        }

        /// <summary>
        /// Occurs when [plugin stopped].
        /// </summary>
        public event EventHandler<PluginEventArgs> PluginStopped
        {
            add
            {
                EventHandler<PluginEventArgs> snapshot;
                EventHandler<PluginEventArgs> current = this.pluginStopped;
                do
                {
                    snapshot = current;
                    // Same retry loop as BeforePluginStart, applied to the stopped event.
                    EventHandler<PluginEventArgs> combined = (EventHandler<PluginEventArgs>)Delegate.Combine(snapshot, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.pluginStopped, combined, snapshot);

                }
                while (current != snapshot);
            }
            remove
            {
                EventHandler<PluginEventArgs> snapshot;
                EventHandler<PluginEventArgs> current = this.pluginStopped;
                do
                {
                    snapshot = current;
                    EventHandler<PluginEventArgs> remaining = (EventHandler<PluginEventArgs>)Delegate.Remove(snapshot, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.pluginStopped, remaining, snapshot);
                }
                while (current != snapshot);
            }
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public virtual void Dispose()
        {
            // This hides Control.Dispose(). Calls made through a Control or IDisposable reference
            // still reach this class's Dispose(bool), because that method is overridden.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // cascade to windows forms
            base.Dispose(disposing);
        }

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="Plugin"/> class.
        /// </summary>
        protected Plugin()
        {
            // The constructor sets fill docking and enables drops so the plugin fills its host
            // area and accepts units dragged from the host.
            this.Location = new System.Drawing.Point(0, 0);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.AllowDrop = true;
            // The drag handlers are wired here, so they work without any registration by
            // subclasses.
            this.DragDrop += new System.Windows.Forms.DragEventHandler(OnPluginDragDrop);
            this.DragOver += new DragEventHandler(OnPluginDragOver);
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="Plugin"/> class.
        /// </summary>
        ~Plugin()
        {
            // Runs Dispose(false) only when Dispose() was never called, because Dispose()
            // suppresses finalization.
            this.Dispose(false);
        }
    }
}
