namespace Connectivity.Explorer.ChangeOrderFW {
    using System;

    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Connectivity.Explorer.ChangeOrderFW.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Any.
        /// </summary>
        internal static string Any {
            get {
                return ResourceManager.GetString("Any", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Filename: {0}.
        /// </summary>
        internal static string associatedFileName {
            get {
                return ResourceManager.GetString("associatedFileName", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Change Order.
        /// </summary>
        internal static string ChangeOrder {
            get {
                return ResourceManager.GetString("ChangeOrder", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Change Order.
        /// </summary>
        internal static string ChangeOrderGlobalAdminPageName {
            get {
                return ResourceManager.GetString("ChangeOrderGlobalAdminPageName", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Change order.
        /// </summary>
        internal static string ChangeOrderOwnershipImageTooltip {
            get {
                return ResourceManager.GetString("ChangeOrderOwnershipImageTooltip", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Change Order Properties.
        /// </summary>
        internal static string ChangeOrderProperties {
            get {
                return ResourceManager.GetString("ChangeOrderProperties", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Name.
        /// </summary>
        internal static string COOwnershipNameColumnTitle {
            get {
                return ResourceManager.GetString("COOwnershipNameColumnTitle", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Assigning ownership of the selected change orders....
        /// </summary>
        internal static string COOwnershipProgressDialogMessage1 {
            get {
                return ResourceManager.GetString("COOwnershipProgressDialogMessage1", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Please wait while the server updates ownership..
        /// </summary>
        internal static string COOwnershipProgressDialogMessage2 {
            get {
                return ResourceManager.GetString("COOwnershipProgressDialogMessage2", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Manage Ownership.
        /// </summary>
        internal static string COOwnershipProgressDialogTitle {
            get {
                return ResourceManager.GetString("COOwnershipProgressDialogTitle", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Result.
        /// </summary>
        internal static string COOwnershipResultsColumnTitle {
            get {
                return ResourceManager.GetString("COOwnershipResultsColumnTitle", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Some files could not be detached from the change order..
        /// </summary>
        internal static string DetachFileFailedInfo {
            get {
                return ResourceManager.GetString("DetachFileFailedInfo", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Files that were not detached:.
        /// </summary>
        internal static string DetachFileFailedList {
            get {
                return ResourceManager.GetString("DetachFileFailedList", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Detach Files.
        /// </summary>
        internal static string DetachFileTitle {
            get {
                return ResourceManager.GetString("DetachFileTitle", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Edit Change Order.
        /// </summary>
        internal static string EditECO {
            get {
                return ResourceManager.GetString("EditECO", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Edit Roles for Selected Users.
        /// </summary>
        internal static string EditRolesMultipleUsers {
            get {
                return ResourceManager.GetString("EditRolesMultipleUsers", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Edit Roles for {0}.
        /// </summary>
        internal static string EditRolesSingleUser {
            get {
                return ResourceManager.GetString("EditRolesSingleUser", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Comment:.
        /// </summary>
        internal static string emailComment {
            get {
                return ResourceManager.GetString("emailComment", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to E-mail is not configured on the server, so no e-mail can be sent..
        /// </summary>
        internal static string emailConfigError {
            get {
                return ResourceManager.GetString("emailConfigError", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to New change order comment.
        /// </summary>
        internal static string emailSubjectComment {
            get {
                return ResourceManager.GetString("emailSubjectComment", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Change order state change.
        /// </summary>
        internal static string emailSubjectTransition {
            get {
                return ResourceManager.GetString("emailSubjectTransition", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Enter the e-mail addresses to notify of this comment, separated by semicolons.
        /// </summary>
        internal static string emailToCommentDefaultText {
            get {
                return ResourceManager.GetString("emailToCommentDefaultText", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Enter the e-mail addresses to notify of this response, separated by semicolons.
        /// </summary>
        internal static string emailToResponseDefaultText {
            get {
                return ResourceManager.GetString("emailToResponseDefaultText", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Enter a subject for the e-mail..
        /// </summary>
        internal static string emptyEmailSubject {
            get {
                return ResourceManager.GetString("emptyEmailSubject", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Manage Ownership.
        /// </summary>
        internal static string entityOwnershipSuccessfulAssignmentDialogTitle {
            get {
                return ResourceManager.GetString("entityOwnershipSuccessfulAssignmentDialogTitle", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Ownership was assigned successfully..
        /// </summary>
        internal static string entityOwnershipSuccessfulAssignmentMessage {
            get {
                return ResourceManager.GetString("entityOwnershipSuccessfulAssignmentMessage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to File.
        /// </summary>
        internal static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Associated Items.
        /// </summary>
        internal static string fileAssociatedItemsTabTitle {
            get {
                return ResourceManager.GetString("fileAssociatedItemsTabTitle", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to No items are associated with this file..
        /// </summary>
        internal static string fileAssocItemsEmptyGridMessage {
            get {
                return ResourceManager.GetString("fileAssocItemsEmptyGridMessage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to A file that is associated with another file cannot be detached from this change order. Remove it from that file first..
        /// </summary>
        internal static string fileLinkedToFileError {
            get {
                return ResourceManager.GetString("fileLinkedToFileError", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to A file that is associated with an item cannot be detached from this change order. Remove it from that item first..
        /// </summary>
        internal static string fileLinkedToItemError {
            get {
                return ResourceManager.GetString("fileLinkedToItemError", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to File Properties.
        /// </summary>
        internal static string FileProperties {
            get {
                return ResourceManager.GetString("FileProperties", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Group.
        /// </summary>
        internal static string GroupColumnTitle {
            get {
                return ResourceManager.GetString("GroupColumnTitle", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Add all related items, including unreleased children.
        /// </summary>
        internal static string IDS_ADD_ALL_RELATED_BUTTON {
            get {
                return ResourceManager.GetString("IDS_ADD_ALL_RELATED_BUTTON", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to New comment.
        /// </summary>
        internal static string IDS_ADD_COMMENT_TEXT {
            get {
                return ResourceManager.GetString("IDS_ADD_COMMENT_TEXT", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Add Comment.
        /// </summary>
        internal static string IDS_ADDCOMMENTSDIALOG_ADD {
            get {
                return ResourceManager.GetString("IDS_ADDCOMMENTSDIALOG_ADD", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Edit Comment.
        /// </summary>
        internal static string IDS_ADDCOMMENTSDIALOG_EDIT {
            get {
                return ResourceManager.GetString("IDS_ADDCOMMENTSDIALOG_EDIT", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Reply to Comment.
        /// </summary>
        internal static string IDS_ADDCOMMENTSDIALOG_REPLY {
            get {
                return ResourceManager.GetString("IDS_ADDCOMMENTSDIALOG_REPLY", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Attached Files - {0}.
        /// </summary>
        internal static string IDS_ATTACHEDFILESDIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_ATTACHEDFILESDIALOG_TITLE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Change Order Files....
        /// </summary>
        internal static string IDS_ATTACHEDFILESDIALOG_CO_FILES_BUTTON {
            get {
                return ResourceManager.GetString("IDS_ATTACHEDFILESDIALOG_CO_FILES_BUTTON", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Files of the change order.
        /// </summary>
        internal static string IDS_ATTACHEDFILESDIALOG_CO_FILES_TITLE {
            get {
                return ResourceManager.GetString("IDS_ATTACHEDFILESDIALOG_CO_FILES_TITLE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Attached Files - New Comment.
        /// </summary>
        internal static string IDS_ATTACHEDFILESDIALOG_TITLE_FOR_NEW_COMMENT {
            get {
                return ResourceManager.GetString("IDS_ATTACHEDFILESDIALOG_TITLE_FOR_NEW_COMMENT", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Changing the routing replaces the current routing participants. Do you want to continue?.
        /// </summary>
        internal static string IDS_CHANGE_ROUTING_PROMPT {
            get {
                return ResourceManager.GetString("IDS_CHANGE_ROUTING_PROMPT", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The change order could not be created..
        /// </summary>
        internal static string IDS_CHANGEORDER_CREATE_FAILED {
            get {
                return ResourceManager.GetString("IDS_CHANGEORDER_CREATE_FAILED", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Change Order.
        /// </summary>
        internal static string IDS_CHANGEORDERADMINTAB_TITLE {
            get {
                return ResourceManager.GetString("IDS_CHANGEORDERADMINTAB_TITLE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Change Order with Checker.
        /// </summary>
        internal static string IDS_CHECK_WORKFLOW {
            get {
                return ResourceManager.GetString("IDS_CHECK_WORKFLOW", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Attach File Error.
        /// </summary>
        internal static string IDS_CO_ATTACH_FILE_ERROR {
            get {
                return ResourceManager.GetString("IDS_CO_ATTACH_FILE_ERROR", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to One or more files could not be attached because they are not available..
        /// </summary>
        internal static string IDS_CO_ATTACH_FILE_ERROR_FILE_NOT_AVAILABLE {
            get {
                return ResourceManager.GetString("IDS_CO_ATTACH_FILE_ERROR_FILE_NOT_AVAILABLE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Item Related User Defined Properties.
        /// </summary>
        internal static string IDS_CO_ITEMRELATEDUDP_NAME {
            get {
                return ResourceManager.GetString("IDS_CO_ITEMRELATEDUDP_NAME", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Comment.
        /// </summary>
        internal static string IDS_COMMENT {
            get {
                return ResourceManager.GetString("IDS_COMMENT", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Roles.
        /// </summary>
        internal static string IDS_COROUTINGCONTROL_ROUTINGMEMBERGRIDVIEW_ROLECOLUMNHEAD {
            get {
                return ResourceManager.GetString("IDS_COROUTINGCONTROL_ROUTINGMEMBERGRIDVIEW_ROLECOLUMNHEAD", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to User.
        /// </summary>
        internal static string IDS_COROUTINGCONTROL_ROUTINGMEMBERGRIDVIEW_USERCOLUMNHEADER {
            get {
                return ResourceManager.GetString("IDS_COROUTINGCONTROL_ROUTINGMEMBERGRIDVIEW_USERCOLUMNHEADER", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Create.
        /// </summary>
        internal static string IDS_CREATE_STATE {
            get {
                return ResourceManager.GetString("IDS_CREATE_STATE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The change order has unsaved changes. Do you want to save them? Choose No to discard them..
        /// </summary>
        internal static string IDS_DATA_LOSS_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_DATA_LOSS_MESSAGE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The operation cannot be completed for the following reason:.
        /// </summary>
        internal static string IDS_GENERAL_OP_INFO {
            get {
                return ResourceManager.GetString("IDS_GENERAL_OP_INFO", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Operation Not Allowed.
        /// </summary>
        internal static string IDS_GENERAL_OP_TITLE {
            get {
                return ResourceManager.GetString("IDS_GENERAL_OP_TITLE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Enter a title for the comment..
        /// </summary>
        internal static string IDS_MESSAGE_TITLE_NULL_WARNING {
            get {
                return ResourceManager.GetString("IDS_MESSAGE_TITLE_NULL_WARNING", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Warning.
        /// </summary>
        internal static string IDS_MESSAGE_WARNING {
            get {
                return ResourceManager.GetString("IDS_MESSAGE_WARNING", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Modify Roles.
        /// </summary>
        internal static string IDS_MODIFYROLEDIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_MODIFYROLEDIALOG_TITLE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Enter a name for the routing..
        /// </summary>
        internal static string IDS_NO_ROUTINGNAME_MSG {
            get {
                return ResourceManager.GetString("IDS_NO_ROUTINGNAME_MSG", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to No number could be generated from the selected numbering scheme..
        /// </summary>
        internal static string IDS_NUMBERINGSCHEME_CREATIONFAILED {
            get {
                return ResourceManager.GetString("IDS_NUMBERINGSCHEME_CREATIONFAILED", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Open.
        /// </summary>
        internal static string IDS_OPEN_STATE {
            get {
                return ResourceManager.GetString("IDS_OPEN_STATE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Some objects are not shown because you do not have permission to see them..
        /// </summary>
        internal static string IDS_PERMISSIONS_CLOAKED_OBJECTS {
            get {
                return ResourceManager.GetString("IDS_PERMISSIONS_CLOAKED_OBJECTS", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Approval from one approver is enough..
        /// </summary>
        internal static string IDS_ROUTING_UNAM_NOT_REQ {
            get {
                return ResourceManager.GetString("IDS_ROUTING_UNAM_NOT_REQ", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to All approvers must approve..
        /// </summary>
        internal static string IDS_ROUTING_UNAM_REQ {
            get {
                return ResourceManager.GetString("IDS_ROUTING_UNAM_REQ", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Routing Error.
        /// </summary>
        internal static string IDS_ROUTINGERROR_MSG_TITLE {
            get {
                return ResourceManager.GetString("IDS_ROUTINGERROR_MSG_TITLE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The default routing cannot be deactivated..
        /// </summary>
        internal static string IDS_ROUTINGFORM_DEFAULTCANNOTDEACTIVATED_MESSAGE_INFO {
            get {
                return ResourceManager.GetString("IDS_ROUTINGFORM_DEFAULTCANNOTDEACTIVATED_MESSAGE_INFO", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Do you want to delete the selected routing?.
        /// </summary>
        internal static string IDS_ROUTINGFORM_DELETE_MESSAGE_INFO {
            get {
                return ResourceManager.GetString("IDS_ROUTINGFORM_DELETE_MESSAGE_INFO", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Delete Routing.
        /// </summary>
        internal static string IDS_ROUTINGFORM_DELETE_MESSAGE_TITLE {
            get {
                return ResourceManager.GetString("IDS_ROUTINGFORM_DELETE_MESSAGE_TITLE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Error.
        /// </summary>
        internal static string IDS_ROUTINGFORM_ERROR_MESSAGE_TITLE {
            get {
                return ResourceManager.GetString("IDS_ROUTINGFORM_ERROR_MESSAGE_TITLE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The routing is already active..
        /// </summary>
        internal static string IDS_ROUTINGFORM_ROUTINGALREADYACTIVATED_MESSAGE_INFO {
            get {
                return ResourceManager.GetString("IDS_ROUTINGFORM_ROUTINGALREADYACTIVATED_MESSAGE_INFO", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Routing Name.
        /// </summary>
        internal static string IDS_ROUTINGFORM_ROUTNAME_GRIDCOLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_ROUTINGFORM_ROUTNAME_GRIDCOLUMN_CAPTION", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to A routing with this name already exists, or the name is not valid..
        /// </summary>
        internal static string IDS_ROUTINGNAME_ILLEGAL {
            get {
                return ResourceManager.GetString("IDS_ROUTINGNAME_ILLEGAL", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The following markups were saved:.
        /// </summary>
        internal static string IDS_SAVED_MARKUPS_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_SAVED_MARKUPS_MESSAGE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Saved Markups.
        /// </summary>
        internal static string IDS_SAVED_MARKUPS_TITLE {
            get {
                return ResourceManager.GetString("IDS_SAVED_MARKUPS_TITLE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Change Order.
        /// </summary>
        internal static string IDS_STANDARD_WORKFLOW {
            get {
                return ResourceManager.GetString("IDS_STANDARD_WORKFLOW", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Change order {0} was added to your work list..
        /// </summary>
        internal static string IDS_WORKLIST_ITEM_ADDED_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_WORKLIST_ITEM_ADDED_MESSAGE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Change order {0} in your work list has changed state..
        /// </summary>
        internal static string IDS_WORKLIST_ITEM_CHANGED_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_WORKLIST_ITEM_CHANGED_MESSAGE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to &lt;&gt;()[]\,:".
        /// </summary>
        internal static string invalidEmailChars {
            get {
                return ResourceManager.GetString("invalidEmailChars", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to An e-mail address may not contain any of these characters: {0}.
        /// </summary>
        internal static string invalidEmailCharsError {
            get {
                return ResourceManager.GetString("invalidEmailCharsError", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The e-mail address is not in a valid format..
        /// </summary>
        internal static string invalidEmailFormatError {
            get {
                return ResourceManager.GetString("invalidEmailFormatError", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Item.
        /// </summary>
        internal static string Item {
            get {
                return ResourceManager.GetString("Item", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Item.
        /// </summary>
        internal static string ItemOwnershipImageTooltip {
            get {
                return ResourceManager.GetString("ItemOwnershipImageTooltip", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Item Properties.
        /// </summary>
        internal static string ItemProperties {
            get {
                return ResourceManager.GetString("ItemProperties", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Ownership Assignment Results.
        /// </summary>
        internal static string manageOwnershipStatusGridHeader {
            get {
                return ResourceManager.GetString("manageOwnershipStatusGridHeader", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Some records are not shown because you do not have permission to see them..
        /// </summary>
        internal static string noAccessToRecords {
            get {
                return ResourceManager.GetString("noAccessToRecords", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Complete.
        /// </summary>
        internal static string ownershipAssignmentCompleteText {
            get {
                return ResourceManager.GetString("ownershipAssignmentCompleteText", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Pending.
        /// </summary>
        internal static string ownershipAssignmentPendingText {
            get {
                return ResourceManager.GetString("ownershipAssignmentPendingText", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Assigning ownership of the selected records....
        /// </summary>
        internal static string RecordOwnershipProgressDialogMessage1 {
            get {
                return ResourceManager.GetString("RecordOwnershipProgressDialogMessage1", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The change order was saved, but you can no longer edit it..
        /// </summary>
        internal static string SaveSuccessNoEditAccess {
            get {
                return ResourceManager.GetString("SaveSuccessNoEditAccess", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Select Change Order for {0}.
        /// </summary>
        internal static string SelectChangeOrderForFileTitle {
            get {
                return ResourceManager.GetString("SelectChangeOrderForFileTitle", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Number.
        /// </summary>
        internal static string SelectChangeOrderNumberCaption {
            get {
                return ResourceManager.GetString("SelectChangeOrderNumberCaption", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to State.
        /// </summary>
        internal static string SelectChangeOrderStateCaption {
            get {
                return ResourceManager.GetString("SelectChangeOrderStateCaption", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Title.
        /// </summary>
        internal static string SelectChangeOrderTitleCaption {
            get {
                return ResourceManager.GetString("SelectChangeOrderTitleCaption", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to ; .
        /// </summary>
        internal static string SemicolonSeparator {
            get {
                return ResourceManager.GetString("SemicolonSeparator", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Some routing members do not have a role that suits them. Do you want to save the routing anyway?.
        /// </summary>
        internal static string userNotAppropriateWarning {
            get {
                return ResourceManager.GetString("userNotAppropriateWarning", resourceCulture);
            }
        }
    }
}
