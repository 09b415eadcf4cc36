/*
 * Watches proxy settings by polling a caller-supplied delegate that returns them as a string. It
 * raises ProxySettingsChanged when a read fails or returns a string that differs from the stored
 * snapshot. Polling runs on a 25-second auto-reset timer that exists only while the event has
 * subscribers, and the add and remove accessors create and dispose it under one lock.
 */
using System;
using System.Timers;

namespace Telerik.NetworkConnections.Common
{
    /// <summary>
    /// Publishes a change in proxy settings.
    /// </summary>
    internal class ProxySettingsChangedPublisher
    {
        private Func<string> getProxySettings;
        /// <summary>
        /// Whether the stored snapshot was read without an exception; while this is false, each
        /// tick retries the snapshot instead of comparing.
        /// </summary>
        private bool validNetworkSettings;

        private readonly object eventLock = new object();
        private event EventHandler proxySettingsChanged;

        private Timer checkTimer;
        private string currentNetworkSettings = string.Empty;
        /// <summary>
        /// Polling period in milliseconds: 25000 gives one tick every 25 seconds.
        /// </summary>
        private int checkInterval = 25000;

        public ProxySettingsChangedPublisher(Func<string> getProxySettings)
        {
            this.getProxySettings = getProxySettings;
        }

        public event EventHandler ProxySettingsChanged
        {
            add
            {
                lock (this.eventLock)
                {
                    this.proxySettingsChanged += value;
                    // Only the subscription that finds no timer starts polling, so a second
                    // handler reuses the running timer.
                    if ((this.proxySettingsChanged != null) && (this.checkTimer == null))
                    {
                        // The baseline is read before the timer starts, so the first tick has a
                        // snapshot to compare against.
                        validNetworkSettings = GetCurrentProxySettings(out this.currentNetworkSettings);
                        this.checkTimer = new Timer(this.checkInterval);
                        this.checkTimer.Elapsed += this.OnCheckTimerElapsed;
                        this.checkTimer.AutoReset = true;
                        this.checkTimer.Enabled = true;
                        this.checkTimer.Start();
                    }
                }
            }
            remove
            {
                lock (this.eventLock)
                {
                    this.proxySettingsChanged -= value;
                    // Removing the last handler leaves the delegate null, so the timer is stopped,
                    // disposed and cleared, and a later subscription builds a new one.
                    if ((this.proxySettingsChanged == null) && (this.checkTimer != null))
                    {
                        this.checkTimer.Stop();
                        this.checkTimer.Dispose();
                        this.checkTimer = null;
                    }
                }
            }
        }

        /// <summary>
        /// Any exception from the delegate is swallowed and reported as false with an empty string,
        /// so a tick never throws from here.
        /// </summary>
        private bool GetCurrentProxySettings(out string currentSettings)
        {
            try
            {
                currentSettings = this.getProxySettings();
                return true;
            }
            catch (Exception)
            {
                currentSettings = string.Empty;
                return false;
            }
        }

        private void OnCheckTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (!this.validNetworkSettings)
            {
                this.validNetworkSettings = GetCurrentProxySettings(out this.currentNetworkSettings);
                return;
            }

            string currentSettings;
            var result = GetCurrentProxySettings(out currentSettings);
            // For example, with snapshot "a", a read returning "b" raises the event, and so does a
            // read that throws.
            if (!result || currentSettings != this.currentNetworkSettings)
            {
                this.OnProxySettingsChanged();
            }
        }

        private void OnProxySettingsChanged()
        {
            this.proxySettingsChanged?.Invoke(this, new EventArgs());
        }
    }
}
