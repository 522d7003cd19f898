/*
 * Tests a weighted random tile and an image cut-out mask inside the scene that Play builds. The
 * tile test checks that placing a tile leaves the shared UnityEngine.Random sequence where it was,
 * that a cell's pick repeats, that weights set how often each sprite appears while a zero weight
 * never does, and that an empty list falls back to the tile's own sprite. The mask test reads the
 * stencil comparison from the rendering material and checks that it is cached and rebuilt after a
 * material change.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Tilemaps;
using Xunit;

/// <summary>The cave floor's weighted tiles and the fader's cut-out mask.</summary>
public class TileAndMaskTests
{
    /// <summary>
    /// A sprite carrying only a name, so each pick can be told apart by name.
    /// </summary>
    static Sprite Named(string name) { return new Sprite { name = name }; }

    [Fact]
    public void AWeightedTileGivesEachCellItsOwnSpriteByWeight()
    {
        new Play();
        WeightedRandomTile tile = ScriptableObject.CreateInstance<WeightedRandomTile>();
        tile.sprite = Named("base");
        tile.Sprites = new[] { new WeightedSprite { Sprite = Named("common"), Weight = 3 }, new WeightedSprite { Sprite = Named("rare"), Weight = 1 }, new WeightedSprite { Sprite = Named("never"), Weight = 0 } };
        Tilemap map = new GameObject("Floor").AddComponent<Tilemap>();

        // The shared generator goes on as if no tile had been drawn.
        Random.InitState(7);
        // Two values are drawn from seed 7 before any tile is placed. After reseeding, each
        // SetTile must be followed by the same values.
        float[] rolls = { Random.Range(0f, 1f), Random.Range(0f, 1f) };
        Random.InitState(7);
        map.SetTile(new Vector3Int(1, 2, 0), tile);
        Assert.Equal(rolls[0], Random.Range(0f, 1f));
        map.SetTile(new Vector3Int(2, 1, 0), tile);
        Assert.Equal(rolls[1], Random.Range(0f, 1f));

        Dictionary<string, int> counts = new Dictionary<string, int>();
        for (int x = 0; x < 40; x++)
        {
            for (int y = 0; y < 40; y++)
            {
                Vector3Int cell = new Vector3Int(x, y, 0);
                map.SetTile(cell, tile);
                string name = map.GetSprite(cell).name;
                // Placing the tile again on the same cell must give the same sprite, so the pick
                // depends on the cell and not on a fresh draw.
                map.SetTile(cell, tile);
                Assert.Equal(name, map.GetSprite(cell).name);
                counts[name] = counts.GetValueOrDefault(name) + 1;
            }
        }
        // Over 1600 cells the zero-weight sprite must never appear. A 3 to 1 weighting is accepted
        // anywhere from 2 to 4.5.
        Assert.Equal(new[] { "common", "rare" }, counts.Keys.OrderBy(k => k));
        Assert.InRange(counts["common"] / (float)counts["rare"], 2, 4.5f);

        tile.Sprites = new WeightedSprite[0];
        // With no weighted sprites, the cell shows the tile's own sprite.
        map.SetTile(new Vector3Int(0, 0, 0), tile);
        Assert.Equal("base", map.GetSprite(new Vector3Int(0, 0, 0)).name);
    }

    [Fact]
    public void TheFadersSilhouetteRendersWithANotEqualStencilTest()
    {
        new Play();
        ImageCutoutMask mask = Play.Get<ImageCutoutMask>("ParentMask");

        // A plain image's material has a stencil comparison of 0 (CompareFunction.Disabled), while
        // the mask's uses NotEqual.
        Assert.Equal((int)CompareFunction.NotEqual, mask.materialForRendering.GetInt("_StencilComp"));
        Assert.Equal(0, Play.Get<UnityEngine.UI.Image>("Cover").materialForRendering.GetInt("_StencilComp"));
        // Made once and kept, not a new material on every read, until the base material changes.
        Assert.Same(mask.materialForRendering, mask.materialForRendering);
        // The new base material's name carries through, with NotEqual still applied.
        mask.material = new Material { name = "Custom" };
        Assert.Equal(("Custom", (int)CompareFunction.NotEqual), (mask.materialForRendering.name, mask.materialForRendering.GetInt("_StencilComp")));
    }
}
