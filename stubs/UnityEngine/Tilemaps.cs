// Stand-in for Unity's tilemaps (UnityEngine.Tilemaps): tiles and a Tilemap that asks each painted
// cell's tile for its TileData. A plain replacement written for this project; it is not Unity.
using System.Collections.Generic;

namespace UnityEngine.Tilemaps
{
    public struct TileData
    {
        public Sprite sprite;
        public Color color;
    }

    /// <summary>What a tile is told of the map that holds it.</summary>
    public class ITilemap { }

    public class TileBase : ScriptableObject
    {
        public virtual void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData) { }
    }

    public class Tile : TileBase
    {
        public Sprite sprite;
        public Color color = Color.white;

        public override void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData)
        {
            tileData.sprite = sprite;
            tileData.color = color;
        }
    }

    public class Tilemap : MonoBehaviour
    {
        readonly SortedDictionary<(int, int, int), TileData> cells = new SortedDictionary<(int, int, int), TileData>();
        readonly ITilemap view = new ITilemap();

        /// <summary>Paints a cell: the tile is asked for the cell's TileData.</summary>
        public void SetTile(Vector3Int position, TileBase tile)
        {
            TileData data = new TileData();
            tile.GetTileData(position, view, ref data);
            cells[(position.y, position.x, position.z)] = data;
        }

        /// <summary>The painted cells, row by row: the host's view of the map.</summary>
        public IEnumerable<Vector3Int> paintedCells
        {
            get { foreach ((int y, int x, int z) in cells.Keys) yield return new Vector3Int(x, y, z); }
        }

        public Sprite GetSprite(Vector3Int position)
        {
            return cells.TryGetValue((position.y, position.x, position.z), out TileData data) ? data.sprite : null;
        }
    }
}
