using System;

namespace UnityEngine.Tilemaps
{
    /// <summary>
    /// A sprite and how often WeightedRandomTile picks it against the others.
    /// </summary>
    [Serializable]
    public struct WeightedSprite
    {
        public Sprite Sprite;
        public int Weight;
    }
}
