using UnityEngine;

public class TileIndex : MonoBehaviour
{
    /// <summary>
    /// The tile's 1-based place in PathGenerator.tiles.
    /// </summary>
    public int thisTileIndex;
}
