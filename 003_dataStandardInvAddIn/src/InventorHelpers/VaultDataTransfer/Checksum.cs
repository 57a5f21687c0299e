/*
 * Computes a file's CRC-32 by reading the whole file into memory and passing each byte through a
 * 256-entry table that is built once, when the class is first used.
 */
using System.IO;

namespace dataStandard.InvAddIn.InventorHelpers.VaultDataTransfer
{
    /// <summary>
    /// CRC-32 of a file's content, the checksum the PDM server keeps for each file version.
    /// </summary>
    public static class Checksum
    {
        private static readonly uint[] Table = CreateTable();

        public static int CalcCRC32(string fileName)
        {
            uint crc = 0xFFFFFFFF;
            foreach (var b in File.ReadAllBytes(fileName))
                crc = Table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            // For an empty file, crc stays 0xFFFFFFFF and the inverted result is 0. The unchecked
            // cast lets results above int.MaxValue come back negative.
            return unchecked((int)~crc);
        }

        private static uint[] CreateTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                var c = n;
                for (var k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }
    }
}
