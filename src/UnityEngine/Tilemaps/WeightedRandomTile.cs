using System;
using UnityEngine;

namespace UnityEngine.Tilemaps
{
    [Serializable]
    [CreateAssetMenu(fileName = "New Weighted Random Tile", menuName = "Tiles/Weighted Random Tile")]
    public class WeightedRandomTile : Tile
    {
        [SerializeField]
        public WeightedSprite[] Sprites;

        /// <summary>
        /// Picks one sprite per cell; the base sprite stays when the list is null or empty.
        /// </summary>
        public override void GetTileData(Vector3Int location, ITilemap tileMap, ref TileData tileData)
        {
            base.GetTileData(location, tileMap, ref tileData);

            if (this.Sprites == null || this.Sprites.Length == 0)
            {
                return;
            }

            // A number perceived to be unique for each tile that is cross-platform
            long hashVal = (long)location.x;

            // Mixes x and y with fixed shifts and constants, so the same cell always gives the
            // same seed.
            hashVal = (hashVal + 2882343476L) + (hashVal << 15);
            hashVal = (hashVal + 159903659L) ^ (hashVal >> 11);
            hashVal ^= (long)location.y;

            hashVal = (hashVal + 1185682173L) + (hashVal << 7);
            hashVal = (hashVal + 3197579439L) ^ (hashVal << 11);

            // This reseeds Unity's shared global generator for this draw only; the cast keeps the
            // low 32 bits, and the generator's state is put back after the draw.
            UnityEngine.Random.State oldState = UnityEngine.Random.state;
            UnityEngine.Random.InitState((int)hashVal);

            int weightDenominator = 0;
            foreach (var sprite in this.Sprites)
            {
                weightDenominator += sprite.Weight;
            }

            // Draws from 0 to total weight minus 1; e.g. weights 3 and 1 give 0-3, where 0-2 pick
            // the first sprite.
            int weightedTileIndex = UnityEngine.Random.Range(0, weightDenominator);
            UnityEngine.Random.state = oldState;

            // If all weights are zero the index never drops below zero, so the base sprite stays.
            foreach (var sprite in this.Sprites)
            {
                weightedTileIndex -= sprite.Weight;

                if (weightedTileIndex < 0)
                {
                    tileData.sprite = sprite.Sprite;
                    break;
                }
            }
        }
    }
}
