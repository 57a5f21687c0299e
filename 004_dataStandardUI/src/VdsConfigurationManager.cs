/*
 * Resolves where the configuration XAML files and PowerShell add-in folders live, expanding each
 * placeholder path through SubstitutedPathName. A directory from the app settings is used when it
 * exists on disk; otherwise a fixed default under the common application data folder applies. The
 * named-file getters all go through GetConfigurationFile, which makes that choice separately for
 * each file.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using dataStandard.Interfaces.Interfaces;
using Microsoft.Win32;

namespace dataStandard.UI
{
	/// <summary>
	/// Manages the locations of the VDS resources i.e. Powershell addins, client configuration. 
	/// </summary>
	/// <remarks>
	/// NOTE: modify this class to affect VDS behavior.
	/// </remarks>
	public class VdsConfigurationManager : IVdsConfigurationManager
	{
		private readonly IAppSettings _appSettings;
		/// <summary>
		/// Decides every fallback, and is given directory paths as well as file paths.
		/// </summary>
		private readonly IFile _fileImplementation;

		private string _defaultPowershellAddinDirectory = @"%CommonAppDataFolder%\Autodesk\Vault 2024\Extensions\DataStandard\CAD\addins";
		public string DefaultPowershellAddinDirectory
		{
			get { return _defaultPowershellAddinDirectory; }
		}
		private string _defaultConfigurationDirectory = @"%CommonAppDataFolder%\Autodesk\Vault 2024\Extensions\DataStandard\CAD\Configuration";

		public VdsConfigurationManager(IAppSettings appSettings, IFile fileImplementation)
		{
			_appSettings = appSettings;
			_fileImplementation = fileImplementation;
		}

		/// <summary>
		/// The default add-in folder is listed first even if it is missing; the settings folder is
		/// added only when it exists.
		/// </summary>
		public IEnumerable<string> GetPowershellAddinDirectories()
		{
			var addinDirectories = new List<string>
				{
							DefaultPowershellAddinDirectory.SubstitutedPathName()
				};
			var secondaryDirectory = _appSettings.AddinDirectory.SubstitutedPathName();
			if (_fileImplementation.Exists(secondaryDirectory))
				addinDirectories.Add(secondaryDirectory);
			return addinDirectories;
		}

		/// <summary>
		/// This checks only the directory itself, so a views directory that exists but lacks a
		/// given file still wins here.
		/// </summary>
		public string GetConfigurationDirectory()
		{
			var configDir = _appSettings.ViewsDirectory.SubstitutedPathName();
			if (_fileImplementation.Exists(configDir)) return configDir;
			return _defaultConfigurationDirectory.SubstitutedPathName();

		}
		/// <summary>
		/// The check is made per file. If the views directory holds only a custom main window file,
		/// that file comes from there, while SaveCopyAs.xaml comes from the default directory. The
		/// default path is returned without checking that it exists.
		/// </summary>
		public string GetConfigurationFile(string fileName)
		{
			var configDir = _appSettings.ViewsDirectory.SubstitutedPathName();
			if (_fileImplementation.Exists(Path.Combine(configDir, fileName))) return Path.Combine(configDir, fileName);
			return (Path.Combine(_defaultConfigurationDirectory.SubstitutedPathName(), fileName));

		}

		public string GetSaveCopyAsFullFileName()
		{
			return GetConfigurationFile("SaveCopyAs.xaml");
		}

		public string GetTubeAndPipeFullFileName()
		{
			return GetConfigurationFile("TubeAndPipe.xaml");
		}

		public string GetFrameGeneratorFullFileName()
		{
			return GetConfigurationFile("FrameGenerator.xaml");
		}

		public string GetDesignAcceleratorFullFileName()
		{
			return GetConfigurationFile("DesignAccelerator.xaml");
		}

		public string GetCableAndHarnessFullFileName()
		{
			return GetConfigurationFile("CableAndHarness.xaml");
		}


	}

}
