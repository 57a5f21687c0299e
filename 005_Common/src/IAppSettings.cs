namespace Common
{
    /// <summary>
    /// Provides useful paths and other information about the addin
    /// </summary>
    public interface IAppSettings
    {
        /// <summary>
        /// Paths the add-in resolves for its views, menus, configuration and Vault folders.
        /// </summary>
        string ViewsDirectory { get; }
        string AddinDirectory { get; }
        string VaultDirectory { get; }
        string ConfigFilename { get; set; }
        string MenusDirectory { get; }
    }
}
