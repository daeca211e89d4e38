/*
 * Checks LevelController, Hero and the Level classes directly in the test process, loading the
 * Level scene through the engine instead of the console player. The shared collection keeps xUnit
 * from running these tests in parallel, because they share the engine's static state and
 * GlobalController.instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the level's jobs rest on, through the Level scene as the player builds it, in this process.
[Collection("in-process")]
public class RuleTests
{
    /// <summary>
    /// sceneArgs must be set before LoadLevel so that the scene builds level n; one Frame then lets
    /// its objects start.
    /// </summary>
    static LevelController Level(int n)
    {
        Scenes.Register();
        GlobalController.instance.sceneArgs = new LevelArgs(n);
        Engine.LoadLevel("Level");
        Engine.Frame();
        return GameObject.Find("SceneController").GetComponent<LevelController>();
    }

    [Fact]
    public void TheInventoryRefusesWhatThereIsNoRoomMoneyInputOrProductFor()
    {
        LevelController game = Level(1);
        GlobalController g = GlobalController.instance;
        game.money = 50;
        Assert.False(game.AddProductInput(g.GetNails()));
        // A refused purchase leaves the money as it was.
        Assert.Equal(50, game.money);

        game.money = 1000;
        Assert.False(game.MakeProduct(g.GetClothes()));
        Assert.True(game.AddProductInput(g.GetCloth()));
        Assert.False(game.MakeProduct(g.GetClothes()));
        Assert.True(game.AddProductInput(g.GetLeather()));
        game.money = 100;
        Assert.False(game.MakeProduct(g.GetClothes()));
        // A failed build consumes nothing, so the cloth is still there.
        Assert.Equal(1, game.GetClothCount());
        game.money = 200;
        Assert.True(game.MakeProduct(g.GetClothes()));
        Assert.Equal(0, game.GetClothCount() + game.GetLeatherCount());
        // The build costs 200 and takes the cloth and the leather.
        Assert.Equal(0, game.money);

        Assert.False(game.SellProduct(g.GetShoes()));
        Assert.True(game.SellProduct(g.GetClothes()));
        Assert.False(game.SellProduct(g.GetClothes()));
        // The sale brings 1200, and a second one fails with nothing left to sell.
        Assert.Equal(1200, game.money);

        game.money = 100000;
        for (int i = 0; i < game.inventoryMaxCols * game.inventoryMaxRows; i++)
            Assert.True(game.AddProductInput(g.GetNails()));
        Assert.False(game.AddProductInput(g.GetNails()));
        // The add past capacity is refused without charge, so the 1600 spent is the price of only
        // the nails that fit.
        Assert.Equal(100000 - 1600, game.money);
    }

    [Fact]
    public void TaxesCountEachItemHeldAndEachSaleOfTheMonth()
    {
        LevelController game = Level(1);
        GlobalController g = GlobalController.instance;
        Assert.Equal(0, game.amountToTax());
        game.AddProductInput(g.GetCloth());
        game.AddProductInput(g.GetLeather());
        Assert.Equal(200, game.amountToTax());
        game.MakeProduct(g.GetClothes());
        Assert.Equal(100, game.amountToTax());
        game.SellProduct(g.GetClothes());
        game.AddProductInput(g.GetNails());
        // Tax is 100 per item held and per sale this month: here one nail plus one sale of
        // clothes.
        Assert.Equal(200, game.amountToTax());

        int money = game.money;
        game.SubtractTaxes();
        Assert.Equal(money - 200, game.money);
        // Paying clears the month's sales, but the nail still held counts.
        Assert.Equal(100, game.amountToTax());
    }

    [Fact]
    public void AStunJustAfterACatchStillShowsWhenTheCatchEnds()
    {
        Hero hero = Level(1).hero;
        // Game time must run for the catch and the stun to play out over the frames below.
        Time.timeScale = 1;
        hero.startCatch();
        hero.stun();
        for (int i = 0; i < 30; i++) Engine.Frame();
        Assert.True(hero.stunned);
        Assert.True(hero.transform.FindChild("Sprite").GetComponent<MeshRenderer>().enabled);
        // After the catch ends, the stun's sprite shows and the idle one stays hidden.
        Assert.False(hero.transform.FindChild("SpriteIdle").GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void LevelThreeDropsTwoObjectsATickButForAnEmptyTickEachMonth()
    {
        LevelController game = Level(3);
        game.money = 1000000;
        Time.timeScale = 1;
        var seen = new HashSet<GameObject>(Engine.objects);
        var drops = new List<int>();
        for (int i = 0; i < 7750; i++)
        {
            Engine.Frame();
            int n = Engine.objects.Count(o => !seen.Contains(o) && (o.GetComponent<ProductInput>() || o.GetComponent<MakeProduct>() || o.GetComponent<SellProduct>()));
            // Objects are counted only in the frame they first appear, then added to seen.
            if (n > 0) drops.Add(n);
            seen.UnionWith(Engine.objects);
        }
        Assert.Equal(73, drops.Count);
        Assert.All(drops, n => Assert.Equal(2, n));
    }

    [Fact]
    public void StarsFollowTheMoneyRangesAndMonthsDivideTheTime()
    {
        Level level = new Level1(null);
        // Level 1 gives no stars below 2200, 1 at 2200, 2 at 3999 and 3 from 4000 on.
        Assert.Equal(0, level.GetStars(2199));
        Assert.Equal(1, level.GetStars(2200));
        Assert.Equal(2, level.GetStars(3999));
        Assert.Equal(3, level.GetStars(4000));
        Assert.Equal(3, level.GetStars(100000));

        // Level 1's 40 s months leave 80, 40 and 0 s at their ends; Level 3 has 120 left after its
        // first.
        Assert.Equal(80, level.GetTaxesSubdivTimeLeft(0));
        Assert.Equal(40, level.GetTaxesSubdivTimeLeft(1));
        Assert.Equal(0, level.GetTaxesSubdivTimeLeft(2));
        Assert.Equal(120, new Level3(null).GetTaxesSubdivTimeLeft(0));
    }
}
