namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Configures the notifications for transitions
    /// </summary>
    public interface IConfigureNotificationController
    {
        /// <summary>
        /// Get current transitions 
        /// </summary>
        /// <returns>Return current transitions</returns>
        string[] getTransitions();

        /// <summary>
        /// Get the Roles and status according to the specified trasition
        /// </summary>
        /// <param name="transition">The specified transition</param>
        /// <returns>Return the Roles and status according to the specified trasition</returns>
        object[] getRolesAndNotificationStatus(string transition);

        /// <summary>
        ///  Update tsnasition notify according to the specified transition name
        /// </summary>
        /// <param name="transitionName">The specified transition name</param>
        /// <param name="rolesAndNotifyArray"></param>
        void updateNotifyStatusForTransistion(string transitionName, object[] rolesAndNotifyArray);
    }
}
