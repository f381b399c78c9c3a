/*
 * Sorts the sprite infos of four actions, each built from a different mix of resource, source
 * texture and target sprite, and checks the name and comparison size each reports in sorted order.
 */
using System.Collections.Generic;
using System.Linq;
using SimpleSpritePacker;
using UnityEngine;
using Xunit;

public class SpritePackerTests
{
    [Fact]
    public void EntriesTakeNameAndSizeFromTargetThenSourceAndSortByName()
    {
        Texture2D texPattern = new Texture2D(128, 64) { name = "Pattern" };
        Texture2D texSource = new Texture2D(64, 32) { name = "Zeta" };
        List<SPAction> L = new List<SPAction>
        {
            new SPAction { resource = texPattern, spriteInfo = new SPSpriteInfo { source = texPattern } },
            new SPAction { spriteInfo = new SPSpriteInfo { source = Resources.Load<Sprite>("Images/Background/Background1") } },
            new SPAction { spriteInfo = new SPSpriteInfo { targetSprite = Resources.Load<Sprite>("Images/Background/Background0"), source = texSource } },
            new SPAction { actionType = SPAction.ActionType.Sprite_Remove, spriteInfo = new SPSpriteInfo() },
        };
        List<SPSpriteInfo> LInfos = L.Select(a => a.spriteInfo).ToList();
        LInfos.Sort();

        // The info with nothing set sorts first, with an empty name and zero size.
        Assert.Equal(new[] { ("", Vector2.zero), ("Background0", new Vector2(64, 32)), ("Background1", new Vector2(1, 1)), ("Pattern", new Vector2(128, 64)) },
            LInfos.Select(s => (s.name, s.sizeForComparison)));
    }
}
