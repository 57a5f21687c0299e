namespace Common.NullObjects
{
    /// <summary>
    /// Marks a placeholder entity that stands for "none".
    /// </summary>
    public interface INullObject
    {
    }
}
