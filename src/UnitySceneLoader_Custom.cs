/// <summary>
/// Both hooks pass straight to the base loader.
/// </summary>
public class UnitySceneLoader_Custom : UnitySceneLoader 
{
    protected override void _OnPrepareLoadLevel(string level)
    {
        base._OnPrepareLoadLevel(level);
    }

    protected override void _OnCompleteLoadLevel(string level)
    {
        base._OnCompleteLoadLevel(level);
    }
    
}
