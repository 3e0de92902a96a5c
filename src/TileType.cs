/// <summary>
/// Kind of a board tile. The order is the level editor's cycle order and the numbers are stored in
/// level and graphics assets, so new values go at the end.
/// </summary>
public enum TileType
{
    Empty,
    Source,
    Destination,
    Corner,
    DoubleCorner,
    Divider3,
    Divider4,
    Tunnel,
    Block,
    Teleport,
    Star
}
