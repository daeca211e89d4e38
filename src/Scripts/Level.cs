/*
 * Base for a level's settings: starting money, total time, star thresholds and tax subdivisions.
 * Start and FixedUpdate are empty hooks for subclasses. Product data is read from
 * GlobalController.instance on every access.
 */
using Definitions;
using UnityEngine;

public class Level {
    public int n;
    public int money;
    public float totalTime;
    public int[] moneyRanges;
    public int taxesSubdivs;

    public float heroVel;
    public float fallingVel;

    protected LevelController game;

    public Level(LevelController game, int n,int money,int totalTime,int[] moneyRanges,int taxesSubdivs)    {
        this.game = game;
        this.n = n;
        this.money = money;
        this.moneyRanges = moneyRanges;
        this.totalTime = totalTime;
        this.taxesSubdivs = taxesSubdivs;
    }

    protected Definitions.ProductInput[] productInputs {
        get {
            return GlobalController.instance.productInputs;
        }
    }

    protected Product[] products {
        get {
            return GlobalController.instance.products;
        }
    }

    public virtual void Start() { }
    public virtual void FixedUpdate() { }

    /// <summary>
    /// Scans the thresholds from the highest down and returns the index of the first one reached,
    /// plus one. With 800, 1100 and 1400, a score of 1200 stops at index 1 and gives 2. A score
    /// below all of them gives 0.
    /// </summary>
    public int GetStars(int playerMoney)
    {
        int i;
        for (i = moneyRanges.Length - 1; i >= 0; i--)
        {
            if (playerMoney >= moneyRanges[i])
            {
                break;
            }
        }

        return i + 1;
    }

    /// <summary>
    /// Splits totalTime into equal parts and gives the time remaining after part n. For example,
    /// with 3 parts and 120 seconds, n=0 gives 80 and n=2 gives 0.
    /// </summary>
    public float GetTaxesSubdivTimeLeft(int n)
    {
        return (taxesSubdivs - 1 - n)*totalTime/taxesSubdivs;
    }

}
