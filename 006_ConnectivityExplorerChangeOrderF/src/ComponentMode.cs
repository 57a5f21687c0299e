namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Values start at 1, so 0 is not a valid mode. Explicit numbers keep each mode's value fixed
    /// if members are reordered.
    /// </summary>
    public enum ComponentMode
    {
        /// <summary>
        /// Preview the saved CO, no changes are allowed. Relative command are disabled, Save Button has no effects.
        /// </summary>
        PREVIEW_MODE = 1,

        /// <summary>
        /// Edit the saved CO for update.
        /// </summary>
        EDIT_MODE = 2,

        /// <summary>
        /// Create a CO for New From Selection.
        /// </summary>
        NEW_MODE = 3,

        /// <summary>
        /// Open CO as read only for Check.
        /// </summary>
        OPEN_READONLY_MODE = 4,

        /// <summary>
        /// Add comment for the a status branch.
        /// </summary>
        ADD_COMMENT_MODE = 5,
        /// <summary>
        /// Mark CO in History
        /// </summary>
        MARKUP_MODE = 6,
        /// <summary>
        /// Respond the CO Routing.
        /// </summary>
        RESPOND_MODE = 7
    };
}
