/*
 * Checks that the bonus level loads no scene within two seconds and one of four mini-games by 3.5
 * seconds; test parallelism is off assembly-wide because every test drives the shared static
 * Engine.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BonusLevelTests
{
    [Fact]
    public void LoadsOneOfTheMiniGamesThreeSecondsAfterItStarts()
    {
        Program.Run("BonusLevel", "wait 2");
        Assert.Null(Engine.LastLevel);
        string log = Program.Run(null, "wait 1.5");
        Assert.Contains(Engine.LastLevel, new[] { "CoinDropEditor", "Roulette", "Match3", "CardGame" });
        Assert.Contains("[scene] " + Engine.LastLevel, log);
    }
}
