/// <summary>
/// Adds nothing to TileView, so source tiles use the base behaviour as it stands.
/// </summary>
public class SourceTileView : TileView 
{
	
}
