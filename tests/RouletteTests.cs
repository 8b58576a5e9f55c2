/*
 * Exercises the Roulette mini-game through Program commands, covering the wheel layout and
 * blinking lights, a spin that turns and then snaps to a sector and pays its prize, the end after
 * the fifth spin, and the share and more-spins rewards. Spin() sends BeginSpin and then polls the
 * game's non-public "spin" field in 0.1 s waits until it clears, so tests can chain whole spins.
 * Fields such as colorPresets and maxTokenAllowed are read by reflection through Scene.Field.
 */
using System.Linq;
using MiniGames;
using UnityEngine;
using Xunit;

public class RouletteTests
{
    static Transform Wheel() { return Scene.Find("Wheel").transform; }

    static AudioSource Sound() { return Wheel().GetComponent<AudioSource>(); }

    /// <summary>Spins and waits until the wheel stops.</summary>
    static void Spin()
    {
        Program.Execute("call Roulette BeginSpin");
        while (Scene.Field<bool>(Scene.All<Roulette>()[0], "spin")) Program.Execute("wait 0.1");
    }

    [Fact]
    public void WheelHoldsTwentyArcsWithBlinkingLightsAndTheHud()
    {
        Program.Run("Roulette");
        Transform wheel = Wheel();
        Assert.Equal(20, wheel.childCount);
        for (int i = 0; i < 20; i++)
        {
            Transform arc = wheel.GetChild(i);
            // Arc i rests at (360 - 18i) mod 360 degrees: arc 0 at 0, arc 1 at 342, arc 19 at 18.
            // Twenty 18° arcs cover the circle, and the angle is checked to 2 decimal places.
            Assert.Equal((360 - i * 18) % 360, arc.localEulerAngles.z, 2);
            // Symbols and colours repeat every five arcs, so arc 7 shows symbol2 with
            // colorPresets[2].
            Assert.Equal("symbol" + i % 5, arc.GetChild(0).GetComponent<UITexture>().mainTexture.name);
            Assert.Equal(arc.GetComponent<UITexture>().color, Scene.Field<Color[]>(Scene.All<Roulette>()[0], "colorPresets")[i % 5]);
            Assert.Equal(10, arc.GetComponentsInChildren<BubbleLight>().Length);
        }
        Assert.Equal("4", Scene.Label("labelToken"));
        Assert.Equal("$ 0", Scene.Label("labelAmout"));
        Assert.Equal(new[] { "10", "20", "30", "40", "50" }, Scene.All<HudPrice>().Select(h => h.transform.FindChild("labelPrice").GetComponent<UILabel>().text));
        // Child 1 of the first arc is taken as a light, because child 0 holds the symbol texture.
        Transform light = wheel.GetChild(0).GetChild(1);
        // The light is expected to be off at 0.5 s and on again by 0.8 s.
        Program.Execute("wait 0.5");
        Assert.False(light.FindChild("light").gameObject.activeSelf);
        Program.Execute("wait 0.3");
        Assert.True(light.FindChild("light").gameObject.activeSelf);
    }

    [Fact]
    public void SpinTurnsTheWheelThenSnapsToASectorAndPaysItsPrize()
    {
        // The first spin starts during Run, and after 1 s the looping spinAudio must be playing.
        Program.Run("Roulette", "call Roulette BeginSpin", "wait 1");
        Assert.True(Sound().isPlaying && Sound().loop && Sound().clip.name == "spinAudio");
        float angle = Wheel().localEulerAngles.z;
        // A BeginSpin sent while the wheel is turning must leave the token label at 4.
        Program.Execute("call Roulette BeginSpin");
        Assert.Equal("4", Scene.Label("labelToken"));
        // At 3.9 s into the spin the wheel has moved but no prize has been paid yet.
        Program.Execute("wait 2.9");
        Assert.NotEqual(angle, Wheel().localEulerAngles.z);
        Assert.Equal("$ 0", Scene.Label("labelAmout"));
        Program.Execute("wait 3.1");
        Assert.Equal("stopSpinAudio", Sound().clip.name);
        // Adding 360 keeps the dividend positive, so the resting angle must lie 6.5° past a
        // multiple of 18.
        Assert.Equal(6.5f, (Wheel().localEulerAngles.z + 360) % 18, 2);
        // Exactly one price is lit, and its index i sets the prize (i+1)*10; for example, index 2
        // gives "$ 30", matching the 10 to 50 price labels.
        HudPrice lit = Assert.Single(Scene.All<HudPrice>(), h => h.IdLight == 1);
        Assert.Equal("$ " + (Scene.All<HudPrice>().IndexOf(lit) + 1) * 10, Scene.Label("labelAmout"));
    }

    [Fact]
    public void EndAfterTheFifthSpinPaysTheWinningsAndRefusesMoreSpins()
    {
        Program.Run("Roulette");
        int coins = Scene.Coins;
        AudioSource sound = Sound();
        for (int i = 0; i < 5; i++) Spin();
        string won = Scene.Label("labelAmout");
        Assert.Equal(won, Scene.Label("labelWinningAmout"));
        // A sixth BeginSpin is refused, so the clip stays stopSpinAudio.
        Program.Execute("call Roulette BeginSpin");
        Assert.Equal("stopSpinAudio", sound.clip.name);
        // Substring(2) drops the "$ " prefix before parsing the amount.
        Scene.EndPays("rouletteGame", coins, int.Parse(won.Substring(2)));
    }

    [Fact]
    public void ShareRewardMultipliesTheWinnings()
    {
        Program.Run("Roulette");
        Spin();
        int won = int.Parse(Scene.Label("labelAmout").Substring(2));
        Scene.ShareReward("Roulette", 1, won);
    }

    [Fact]
    public void MoreSpinsAddOneSpinPerTokenAndCountFromTheSpinsMade()
    {
        Program.Run("Roulette");
        Spin();
        // After one spin, the reward is expected to fly in three tokens, show 6 on the token label
        // and raise maxTokenAllowed to 8.
        Program.Execute("call Roulette FacebookMoreCoinsReward");
        Program.Execute("wait 1");
        Assert.Equal(3, Scene.Find("fbBonusTokensParent").GetComponentsInChildren<TweenPosition>().Length);
        Assert.Equal("6", Scene.Label("labelToken"));
        Assert.Equal(8, Scene.Field<int>(Scene.All<Roulette>()[0], "maxTokenAllowed"));
    }
}
