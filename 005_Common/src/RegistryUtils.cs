/*
 * Wraps registry access behind IRegistryKey and IRegistryUtilsFacade. RegistryUtils opens or
 * creates per-user keys under a fixed Software\Classes path, choosing the CLSID branch by process
 * bitness, and opens machine-wide keys by name. Each open key is wrapped in RegistrykeyImpl, which
 * forwards reads and writes and releases the key on Dispose, so callers own and should dispose
 * each returned wrapper.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System;
using System.Runtime.Versioning;
using System.Security.Permissions;

namespace Common
{
    public class RegistrykeyImpl : IRegistryKey      
    {
        private readonly RegistryKey _key;

        public RegistrykeyImpl(RegistryKey key)
        {
            _key = key;
        }

        public object GetValue(string name)
        {
            return _key.GetValue(name);
        }

        public object GetValue(string name, object defaultValue)
        {
            return _key.GetValue(name, defaultValue);
        }

        public void SetValue(string key, object value)
        {
            _key.SetValue(key, value);
        }

        public void SetLong(string key, long value)
        {
            _key.SetValue(key, value, RegistryValueKind.QWord);
        }

        public long? GetLongValue(string name)
        {
            // The cast succeeds only for a missing value (null) or a QWord stored as a long, as
            // SetLong writes; a DWORD value, boxed as int, throws InvalidCastException.
            return (long?) _key.GetValue(name);
        }

        public string[] GetValueNames()
        {
            return _key.GetValueNames();
        }

        public void Dispose()
        {
            _key.Close();
            _key.Dispose();
        }

        public List<string> GetSubKeyNames()
        {
            return _key.GetSubKeyNames().ToList();
        }
    }

    public class RegistryUtils : IRegistryUtilsFacade
    {
        const string  Registrylocation = @"Software\Classes\";
        
        public IRegistryKey CurrentUserOpenSubkey(string name)
        {
            return CurrentUserOpenSubkey(name, false);
        }

        public IRegistryKey CurrentUserOpenSubkey(string name, bool recreate)
        {
            // A 64-bit process (8-byte pointers) uses the Wow6432Node path, e.g. name "X" gives
            // Software\Classes\Wow6432Node\CLSID\X, while a 32-bit process gives
            // Software\Classes\CLSID\X.
            var path = IntPtr.Size == 8
                ? Registrylocation + @"Wow6432Node\CLSID\" + name
                : Registrylocation + @"CLSID\" + name;
            // The key and its subkeys are removed; a missing key is ignored.
            if (recreate)
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(path, false);
            // CreateSubKey opens the key if it exists or creates it, with read and write access to
            // the whole subtree.
            return
                new RegistrykeyImpl(
                    Microsoft.Win32.Registry.CurrentUser.CreateSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree));
        }


        public IRegistryKey LocalMachineOpenSubkey(string name)
        {
            // Opens the key read-only; a missing key yields null rather than a wrapper.
            var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(name);
            if (key != null)
                return new RegistrykeyImpl(key);
            else
                return null;
        }

        public IRegistryKey LocalMachineOpenSubkey(string name, bool writable)
        {
            var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(name, writable);
            return key != null ? new RegistrykeyImpl(key) : null;
        }
    }
}
