# Functions the folder and custom object dialogs call in their runspace.

function InitializeWindow
{
    # OK closes the dialog as confirmed; the dialog then saves.
    $dsWindow.FindName("btnOK").add_Click({ $dsWindow.DialogResult = $true })
}

function GetNewCustomObjectName
{
    # A number generated from the chosen numbering scheme names the new object, else the name entered.
    $number = $Prop["_GeneratedNumber"].Value
    if ($number) { return $number }
    return $Prop["_CustomObjectName"].Value
}
