public class OSPlatformProcessInvoker_Custom : OSPlatformProcessInvoker
{
    /// <summary>
    /// This only defers to the base reset and adds nothing of its own.
    /// </summary>
    public override void ResetSingletoneModule()
    {
        base.ResetSingletoneModule();
    }
}
