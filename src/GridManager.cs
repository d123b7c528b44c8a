using System.Collections.Generic;
using UnityEngine;

public class GridManager : MonoBehaviour
{
    [SerializeField] private int gridWidth, gridHeight;
    [SerializeField] private int xOffset, yOffset;
    [SerializeField] private Tile tilePrefab;
    [SerializeField] private Transform camera;

    private Dictionary<Vector2, Tile> tiles;

    void Start()
    {
        //grid generation
        GenerateGrid();
    }

    void GenerateGrid()
    {
        tiles = new Dictionary<Vector2, Tile>();
        

        for (int x = 0; x < gridWidth; x++) //instantiate tiles in grid
        {
            for (int y = 0; y < gridHeight; y++)
            {
                // World position is the grid index plus the integer offsets.
                var spawnedTile = Instantiate(tilePrefab, new Vector3(x + xOffset, y + yOffset), Quaternion.identity);
                spawnedTile.name = $"Tile ({x}, {y})"; //every tile has a unique name

                // Checkerboard pattern: (0,0) is even, and (1,0) and (0,1) are odd.
                var isOffset = (x + y) % 2 == 1;
                spawnedTile.TileColor(isOffset); //here the tiles are coloured on or off

                // Keys are grid indexes, not world positions, so GetTile expects (x, y) indexes.
                tiles[new Vector2(x, y)] = spawnedTile;

              

            }

        }
        // Centres the camera on the grid without the offsets. A width of 8 gives x = 3.5. z = -10
        // keeps the camera in front of the tiles.
        camera.transform.position = new Vector3((float)gridWidth / 2 - 0.5f, (float)gridHeight / 2 - 0.5f, -10); //camera
    }


    public Tile GetTile(Vector2 position)
    {
        // Vector2 keys match exactly, so indexes outside the grid or with fractions return null.
        if(tiles.TryGetValue(position, out var tile)) //simply returns tile at position
        {
            return tile;  
        }
        return null;
    }
}
