namespace VDAAssistant.Tests
{
    using System;
    using System.Collections.Generic;

    using Microsoft.Win32;

    using VDAAssistant.Backend.Global;
    using VDAAssistant.Backend.LogFile;

    /// <summary>
    /// Seeds registry values for a test and deletes them afterwards; resets the shared switches.
    /// </summary>
    public abstract class RegistryTest : IDisposable
    {
        private readonly List<KeyValuePair<string, string>> seeded = new List<KeyValuePair<string, string>>();

        protected RegistryTest()
        {
            FileLog.Instance = FileLog.CreateLog();
            Variable.PVSCheckEnabled = false;
            Variable.UPMCheckEnabled = false;
            Variable.RemoteCheckEnabled = false;
            Variable.LiveSessionCheckParameters.CQLCheckEnabled = false;
        }

        /// <summary>
        /// Sets the value under a key of HKEY_LOCAL_MACHINE; a null value leaves it absent.
        /// </summary>
        protected void Seed(string key, string name, object value)
        {
            if (value != null)
            {
                Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + key, name, value);
                this.seeded.Add(new KeyValuePair<string, string>(key, name));
            }
        }

        public void Dispose()
        {
            foreach (var value in this.seeded)
            {
                using (var key = Registry.LocalMachine.OpenSubKey(value.Key, true))
                {
                    key.DeleteValue(value.Value, false);
                }
            }
        }
    }
}
