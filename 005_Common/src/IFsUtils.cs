/*
 * Declares path-based file reads as text or bytes, existence checks and last-write times.
 */
using System;

namespace Common
{
    public interface IFsUtils
    {
        string ReadAllText(string fileName);

        byte[] ReadAllBytes(string fileName);

        bool Exists(string name);

        DateTime GetLastWriteTime(string filename);
    }
}
