using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BonusLevelTests
{
    [Fact]
    public void AsksForOneOfItsLevelsThreeSecondsAfterItStarts()
    {
        Program.Run("BonusLevel", "wait 2");
        Assert.Null(Engine.LastLevel);
        Program.Execute("wait 1.5");
        Assert.Contains(Engine.LastLevel, new[] { "CoinDropEditor", "Roulette", "Match3", "CardGame" });
    }
}
