/*
 * Recycles a fixed ring of road tiles. When the player leaves tile n, counted from 1, that tile
 * jumps ahead by the length of the whole ring.
 */
using UnityEngine;
public class PathGenerator : MonoBehaviour
{

    public GameObject[] tiles;
    public float sizeOfEachTile;
    [HideInInspector]
    public int currentTileIndex;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetPathAccordingly()
    {
        // An index one past the last tile wraps back to the first tile.
        if (currentTileIndex == tiles.Length + 1)
        {
            currentTileIndex = 1;
        }

        // With 5 tiles of size 100, tile 1 at z 0 moves to z 500, just beyond tile 5.
        tiles[currentTileIndex - 1].transform.position = new Vector3(tiles[currentTileIndex - 1].transform.position.x, tiles[currentTileIndex - 1].transform.position.y, tiles[currentTileIndex - 1].transform.position.z + sizeOfEachTile * tiles.Length);
        currentTileIndex = currentTileIndex + 1;
    }
}
