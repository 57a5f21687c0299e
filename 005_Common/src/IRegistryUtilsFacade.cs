/*
 * Declares registry access in two layers. The facade opens subkeys under the current-user or
 * local-machine hive, with overloads that take a writable flag. It hands back an IRegistryKey that
 * reads and writes values and lists subkey names. IRegistryKey is IDisposable, so callers should
 * dispose each key they open, for example with a using block.
 */
using System;
using System.Collections.Generic;
using System.Security.AccessControl;

namespace Common
{
    public interface IRegistryKey : IDisposable
    {
        string[] GetValueNames();
        object GetValue(string name);
        object GetValue(string name, object defaultValue);
        void SetValue(string key, object value);
        void SetLong(string key, long value);
        long? GetLongValue(string name);
        List<string> GetSubKeyNames();
    }

    public interface IRegistryUtilsFacade
    {
        IRegistryKey CurrentUserOpenSubkey(string name);
        IRegistryKey CurrentUserOpenSubkey(string name, bool writable);

        IRegistryKey LocalMachineOpenSubkey(string name);
        IRegistryKey LocalMachineOpenSubkey(string name, bool writable);
    }
}
