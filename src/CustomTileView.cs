/// <summary>
/// Runs the base rotation but always reports zero rotation back to callers.
/// </summary>
public class CustomTileView : TileView {

    public override float ApplyRotation(bool animate) {
        base.ApplyRotation(animate);
        return 0f;
    }
}
