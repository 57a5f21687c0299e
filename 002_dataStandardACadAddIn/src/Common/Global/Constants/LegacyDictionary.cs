namespace dataStandard.Common.Global.Constants
{
    /// <summary>
    /// Named dictionary in which earlier versions kept the data standard properties of a drawing,
    /// one record per property.
    /// </summary>
    public static class LegacyDictionary
    {
        public const string Name = "DataStandard";
    }
}
