/*
 * Path helpers that expand a leading placeholder in a configured path to a real directory, build a
 * save-copy file name from a translator's extension list, and wrap two shlwapi.dll calls. One call
 * adds a trailing backslash and the other replaces folders in a path with environment-variable
 * names. The configuration manager relies on the placeholder expansion to turn its stored
 * directories into usable ones, and all of the helpers share one static logger.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using dataStandard.Interfaces.Interfaces;

namespace dataStandard.UI
{
	public static class ExtensionHelpers
	{
		#region Private fields

		/// <summary>
		/// Capacity in characters of the StringBuilder buffers given to the native calls, and the
		/// cchBuf size passed to PathUnExpandEnvStrings.
		/// </summary>
		private const int MaxPath = 1024; /*could also use NTFS maximum path length*/

		#endregion

		#region PathAddBackslash Interop 

		/// <summary>
		/// Edits the buffer in place, appending a backslash when the path lacks one.
		/// </summary>
		[DllImport("shlwapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern IntPtr PathAddBackslash(
			[In] [Out] StringBuilder destination
			);

		/// <summary>
		/// Writes into pszBuf a form of pszPath in which leading folders are replaced by matching
		/// environment-variable names.
		/// </summary>
		[DllImport("shlwapi.dll", CharSet = CharSet.Auto)]
		private static extern bool PathUnExpandEnvStrings(string pszPath, 
			[Out] StringBuilder pszBuf, 
			int cchBuf);

		#endregion

		#region Public Methods

		/// <summary>
		/// Only a placeholder at the very start is recognised, and the match is case-sensitive, so
		/// other paths come back unchanged. Replace swaps every occurrence, not just the first. A
		/// null dirName throws at StartsWith, after it has been logged.
		/// </summary>
		public static string SubstitutedPathName(this string dirName)
		{
			var result = dirName;
			log.DebugFormat("dataStandards.UI.ExtensionHelpers.SubstitutedPathName, dirName (before): {0}", dirName);

			if (dirName.StartsWith("%installdir%", StringComparison.InvariantCulture))
			{
				// The directory of the running assembly, taken from its CodeBase URL with the file
				// scheme prefix removed.
				var assemblyFile = new FileInfo(Assembly.GetExecutingAssembly().CodeBase.Replace("file:///", ""));
				result = dirName.Replace("%installdir%", assemblyFile.DirectoryName);
				log.DebugFormat("dataStandards.UI.ExtensionHelpers.SubstitutedPathName, dirName: {0}", result);
			}
			else if (dirName.StartsWith("%CommonAppDataFolder%", StringComparison.InvariantCulture))
			{
				var commonAppData =
					Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				result = dirName.Replace("%CommonAppDataFolder%", commonAppData);
				log.DebugFormat("dataStandards.UI.ExtensionHelpers.SubstitutedPathName, dirName (after): {0}", result);
			}

			return result;
		}

		/// <summary>
		/// The handler's path and file name with the first extension of a translator's list; for
		/// example "*.stp;*.step" gives the ".stp" extension.
		/// </summary>
		public static string SaveCopyAsGetFileNameWithCorrectExtension(string fileExtensions, IPathAndFileNameHandler handler)
		{
			// Only the entry before the first semicolon counts. If that entry has no dot, the
			// extension is empty and the name gets none.
			var extension = Path.GetExtension(fileExtensions.Split(';')[0].Trim());
			return Path.Combine(handler.Path, handler.FileNameNoExtension + extension);
		}

		public static string PathAddBackslash(this string pathName)
		{
			var sb = new StringBuilder(pathName, MaxPath);
			// The returned pointer is ignored, and the result is read back from the buffer the
			// call edited.
			IntPtr destination = PathAddBackslash(sb);
			return sb.ToString();
		}

		public static string PathUnExpandEnvStrings(this string pathName)
		{
			var sb = new StringBuilder(pathName, MaxPath);
			// The boolean result is ignored, and the string is read back from the buffer.
			PathUnExpandEnvStrings(pathName, sb, MaxPath);
			return sb.ToString();
		}

		#endregion

		#region private fields

		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion
	}
}
