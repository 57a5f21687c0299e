namespace dataStandard.Interfaces.Interfaces
{
    /// <summary>
    /// The questions the prompt manager asks, each with a "don't show again" choice.
    /// </summary>
    public enum PromptEnum
    {
        FileIsCheckedOutToOtherUser,
        NewerVersionAvailable,
        ReplaceAll
    }
}
