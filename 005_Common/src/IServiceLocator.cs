namespace Common
{
    /// <summary>
    /// Register maps a type to an instance; the two-type overload maps T to TClass.
    /// </summary>
    public interface IServiceLocator
    {
        T Get<T>();
        void Register<T>(T instance);
        void Register<T, TClass>();
        /// <summary>
        /// Register instances defined in a module
        /// </summary>
        /// <typeparam name="T">Type of the module</typeparam>
        void RegisterModule<T>() where T : IServiceLocatorModule;
    }

    /// <summary>
    /// A module registers its own services through Initialize.
    /// </summary>
    public interface IServiceLocatorModule
    {
        /// <summary>
        /// Register all instances defined in this module
        /// </summary>
        /// <param name="serviceLocator"></param>
        void Initialize(IServiceLocator serviceLocator);
    }
}
