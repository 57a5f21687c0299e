# Functions the data-standard dialogs call by name.

# Runs when a dialog window is created; $dsWindow, $Prop, $Vault and $UIString are set.
function InitializeWindow
{
}

# Runs after the dialog was accepted, with "Create" or "Edit" in $DSParam.
function OnPostCloseDialog
{
}

# The active numbering schemes of files, for the numbering-scheme list of the dialogs.
function GetNumSchms
{
	$Vault.NumberingService.GetNumberingSchemes("FILE", "Activated")
}
