/*
 * Numeric restriction codes, grouped by range: file codes in the 1000s, item codes in the 2000s,
 * change order codes in the 3000s, a property constraint code at 3100 and a custom code at 9999.
 * Every value is written out explicitly, so members can be reordered or added without shifting any
 * other code's number.
 */
namespace Connectivity.Explorer.ChangeOrderFW
{
    public enum ChangeOrderRestrictionCodes
    {
        // Modifying file restrictions
        FileCheckedOut = 1001,
        FileOldVersion = 1002,

        // Editing item restrictions
        ItemLocked = 2000,
        ItemStateMustBeWIP = 2001,
        ItemStateCantBeObsolete = 2002,
        ItemStateMustBeObsolete = 2003,
        ItemInvalidStateTransition = 2004,
        ItemParentPreventsState = 2005,
        ItemChildPreventsState = 2006,
        /// <summary>
        /// 2007 and 2008 are skipped, so item codes are not continuous.
        /// </summary>
        ItemInvalidUnitOfMeasure = 2009,
        ItemPartOfOngoingPromoteOrUpdate = 2010,
        ItemLinkPreventsDeletion = 2011,
        ItemRevisionFormatAlreadyInUse = 2012,
        ItemRevisionFormatCurrentAndNewTheSame = 2013,
        ItemRevisionFormatDoesNotExist = 2014,
        ItemPreviouslyReleased = 2015,
        ItemControlledByChangeOrder = 2016,
        ItemNoItemToReplaceAfterExpiration = 2017,
        ItemBOMLinkCircularReference = 2018,
        ItemNotRestorable = 2019,
        ItemEquivalencyConflict = 2020,

        // Editing change order restrictions
        ChangeOrderLocked = 3000,
        ChangeOrderInStateDeleteNotAllowed = 3001,
        ChangeOrderRejected = 3002,
        ChangeOrderActivityRequiresItemToBeInAllowedState = 3003,
        /// <summary>
        /// 3010 sits with the activity code 3003 rather than in numeric order. 3005 and 3006 are
        /// not defined.
        /// </summary>
        ChangeOrderActivityRequiresFileToBeInAllowedState = 3010,

        ChangeOrderNoUserPrivDeleteNotAllowed = 3004,

        CONumberAlreadyUsed = 3007,

        ProjectLinkDeleteRestriction = 3008,

        CustomObjectLinkDeleteRestriction = 3009,

        PropertyConstraintFailure = 3100,
        CustomRestriction = 9999
    };
}
