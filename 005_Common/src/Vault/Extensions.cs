/*
 * Decides whether a file is a CAD file by looking up its extension in a fixed list. It lower-cases
 * the extension from the file name before the lookup.
 */
using System.Collections.Generic;
using System.IO;
using Autodesk.Connectivity.WebServices;

namespace Common.Vault
{
    public static class Extensions
    {
        /// <summary>
        /// Contains does an ordinal, case-sensitive search, so each entry must be lower-case with a
        /// leading dot. Entries that appear twice do not change the result.
        /// </summary>
        private static readonly List<string> CadExtensions = new List<string> {
            ".rvt", ".rfa", ".rte",".rft", ".ipt",  ".iam", ".idw", ".ipn",  ".nwf", ".nwd", ".nwc", ".dwg",".dws", ".wdt", ".wdl", ".wdd", ".wdw", ".loc", ".mst", ".inst",
            ".wdx", ".wdi", ".wdn", ".wda", ".wdp", ".dgn", ".stm", ".spf", ".sol", ".rof", ".rff", ".ppo", ".duh", ".dpo", ".bck", ".ppl", ".cbl", ".apj", ".sdf", ".idm", ".epd", ".apc", ".cfd", ".cfz", ".tpl", ".vtfx",
            ".cfdpkg",".fem", ".esx", ".esd", ".asd", ".ach", ".dgn", ".cel", ".dgnlib", ".s", ".h", ".sldprt", ".sldasm", ".slddrw",".lfp", ".prtdot", ".asmdot", ".drwdot", ".prt", ".xpr", ".asm", ".xas", ".drw", ".dft",
            ".dgm", ".fmd", ".frm", ".gph", ".int", ".ipf", ".lay", ".mac", ".mfg", ".mrk", ".pro", ".rep", ".sec", ".snp", ".sup", ".tbl", ".tph", ".xpr" };



        /// <summary>
        /// The caller must pass a lower-case extension with its dot: ".dwg" matches, but ".DWG" and
        /// "dwg" do not.
        /// </summary>
        public static bool IsExtensionCadFile(this string extension)
        {
            return CadExtensions.Contains(extension);
        }

        public static bool IsCadFile(this Autodesk.Connectivity.WebServices.File file)
        {
            if (file != null)
            {
                // For "Part.IPT" the extension is ".IPT", which becomes ".ipt" and matches. A name
                // with no extension gives an empty string, which matches nothing, so the method
                // returns false.
                var extension = Path.GetExtension(file.Name);
                if (extension != null)
                {
                    return extension.ToLowerInvariant().IsExtensionCadFile();
                }
            }

            return false;
        }
    }
}
