/*
 * Each method turns a subKey into a path below the base key, opens or creates that key under the
 * current user, and closes it before returning; reads accept a missing key, while writes create
 * any missing keys on the path.
 */
using System;
using Microsoft.Win32;

namespace RenmeRia
{
    /// <summary>
    /// The add-in's settings under HKCU\Software\RenmeRia. A subKey of "" is the base key.
    /// </summary>
    class BVRegistry
    {
        private const string baseKey = "Software\\RenmeRia";

        private static string keyPath(string subKey)
        {
            // Null and "" both give the base key; "Templates" gives "Software\RenmeRia\Templates".
            return (subKey == null || subKey == "") ? baseKey : baseKey + "\\" + subKey;
        }

        public string getValue(string name)
        {
            return getValue(name, "");
        }

        /// <summary>
        /// Null when the key or the value is absent.
        /// </summary>
        public string getValue(string name, string subKey)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath(subKey)))
            {
                // OpenSubKey gives null for a missing key, so no exception reaches the caller; a
                // non-string value comes back through ToString.
                object value = key == null ? null : key.GetValue(name);
                return value == null ? null : value.ToString();
            }
        }

        public void setValue(string name, string value, string subKey)
        {
            // CreateSubKey opens the key or creates it with its missing parents, so a first write
            // works.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath(subKey)))
            {
                key.SetValue(name, value);
            }
        }

        public void createContainer(string subKey)
        {
            Registry.CurrentUser.CreateSubKey(keyPath(subKey)).Close();
        }

        /// <summary>
        /// Listed alphabetically, as Windows lists them.
        /// </summary>
        public string[] getSubKeys(string subKey)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath(subKey)))
            {
                // A missing key gives an empty array, not null.
                string[] names = key == null ? new string[0] : key.GetSubKeyNames();
                Array.Sort(names, StringComparer.OrdinalIgnoreCase);
                return names;
            }
        }
    }
}
