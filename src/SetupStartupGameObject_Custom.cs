public class SetupStartupGameObject_Custom : SetupStartupGameObject
{
    /// <summary>
    /// This only defers to the base setup and adds nothing of its own.
    /// </summary>
    public override void Setup()
    {
        base.Setup();
    }
}
