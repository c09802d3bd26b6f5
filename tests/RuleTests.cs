/*
 * Pins finer rules of the Easy level: how often a zombie can be hit, that its kill scores once,
 * the health pack's limits, and mobile pickups on contact.
 */
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    public RuleTests()
    {
        Run("click MainMenu Easy");
    }

    [Fact]
    public void ZombieTakesOneHitEachThreeQuartersOfASecondAndScoresOnce()
    {
        Monster monster = Find<Monster>("Monster");
        Manager manager = Find<Manager>("Manager");
        Until(() => monster.isAttacking, "D");
        // Each line presses Q anew, yet 40 frames, under one 45-frame attack, land a single
        // 25-point hit; ten more frames pass 45 and land a second.
        for (int frame = 0; frame < 40; frame++)
        {
            Run("Q 1");
        }
        Assert.Equal(75f, monster.Health);
        for (int frame = 0; frame < 10; frame++)
        {
            Run("Q 1");
        }
        Assert.Equal(50f, monster.Health);
        Until(() => monster.HasDied, "Q");
        // Sixty more presses on the dead zombie change neither the score nor its health, and
        // walking back and forth past it costs the player nothing.
        for (int frame = 0; frame < 60; frame++)
        {
            Run("Q 1");
        }
        Assert.Equal(100f, manager.Score);
        Assert.Equal(0f, monster.Health);

        float health = Player.Health;
        Run("A 36", "D 36");
        Assert.Equal(health, Player.Health);
    }

    [Fact]
    public void HealthPackStaysAtFullHealthAndFillsUpFromAbove97()
    {
        WalkTo(49.5f);
        // At full health the pack stays. At 98.5 it is taken and capped at 100, not 101.5.
        Run("set Player Health 100", "D 12");
        Assert.True(Shown("HealthPack"));
        Run("A 12", "set Player Health 98.5", "D 12");
        Assert.Equal(100f, Player.Health);
        Assert.False(Shown("HealthPack"));
    }

    [Fact]
    public void OnMobileContactTakesTheKeyAndOpensTheGate()
    {
        // With usingMobile set on both objects, walking into the key and then the gate is enough
        // to take the key and open the gate.
        Run("set KeyBox usingMobile true", "set Gate usingMobile true");
        WalkTo(56);
        Assert.False(Shown("Key"));
        WalkTo(59);
        Run("- 1");
        Assert.False(Shown("GateMesh"));
        Assert.Equal(300f, Find<Manager>("Manager").Score);
    }
}
