using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Framework;
using ExceptionParser = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Shows the restrictions the server gave for a refused change-order operation, or the plain
    /// error when it gave none.
    /// </summary>
    public static class CORestrictionUtility
    {
        public static void HandleException(Exception e, ChangeOrderOperations operation)
        {
            IList<ExceptionRestriction> restrictions = ExceptionParser.GetRestrictions(e);
            if (restrictions == null || restrictions.Count == 0)
            {
                Library.ShowError(e, null);
                return;
            }

            ArrayList list = new ArrayList();
            foreach (ExceptionRestriction restriction in restrictions)
            {
                string restrictionCodeLabel;
                string restrictionReasonLabel;
                GenerateRestrictionAndReason(restriction, out restrictionCodeLabel, out restrictionReasonLabel);
                list.Add(new RestrictionsDialog.RestrictionReasonPair(restrictionCodeLabel, restrictionReasonLabel));
            }

            RestrictionsDialog dlg = new RestrictionsDialog(list);
            dlg.ItemsDisplay = true;
            dlg.ShowDetails = true;
            dlg.SetMessagesExplicit(Resource.IDS_GENERAL_OP_TITLE, Resource.IDS_GENERAL_OP_INFO, string.Empty, string.Empty);
            dlg.ShowDialog();
        }

        /// <summary>
        /// The code label names a change-order restriction code, or gives the number of any other;
        /// the reason lists what the server named for it (the objects that stand in the way).
        /// </summary>
        public static void GenerateRestrictionAndReason(ExceptionRestriction restriction, out string restrictionCodeLabel, out string restrictionReasonLabel)
        {
            int code = (int)restriction.RestrictionCode;
            restrictionCodeLabel = Enum.IsDefined(typeof(ChangeOrderRestrictionCodes), code)
                ? ((ChangeOrderRestrictionCodes)code).ToString()
                : code.ToString();
            restrictionReasonLabel = string.Join(", ", restriction.Arguments);
        }
    }
}
