/*
 * Names three COM VARIANT type codes, stored as 16-bit values.
 */
namespace dataStandard.InvAddIn.InventorHelpers
{
    internal enum VARTYPE : short
    {
        VT_FILETIME = 64,
        VT_BSTR = 8,
        VT_LPSTR = 30
    }
}
