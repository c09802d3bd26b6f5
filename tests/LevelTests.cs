/*
 * Plays the Easy level through the host, one test per rule the player meets: running, jumping,
 * crouching and attacking, the enemies and pickups, the key and the gate, the clock and score,
 * death, and pause. Each Run line names the keys held and a count of frames, and 60 frames are one
 * second of play. Input.Hold presses the named keys anew, so "E 1", "E 1" counts as two separate
 * presses. The helpers below read the player's body, animator flags and text labels by object
 * name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// Every test here begins inside the level, reached through the menu's Easy button.
    /// </summary>
    public LevelTests()
    {
        Run("click MainMenu Easy");
    }

    /// <summary>
    /// Vertical speed of the player's body: above 9 marks a fresh jump, and below 7 one that
    /// gravity has already slowed.
    /// </summary>
    static float VelocityY
    {
        get { return Find<Rigidbody2D>("Player").velocity.y; }
    }

    static bool PlayerBool(string name)
    {
        return Find<Animator>("Player").GetBool(name);
    }

    static string Label(string name)
    {
        return Find<Text>(name).text;
    }

    [Fact]
    public void RunAtSpeedFiveAndFaceTheWay()
    {
        // At speed 5 and 60 frames a second, 60 frames of D cover 5 units and 30 frames of
        // LeftArrow take 2.5 back; the sign of the x scale shows which way the player faces.
        Run("D 60");
        Assert.Equal(5f, X, 3);
        Assert.Equal(1f, Player.transform.localScale.x);
        Run("LeftArrow 30");
        Assert.Equal(2.5f, X, 3);
        Assert.Equal(-1f, Player.transform.localScale.x);
        // With usingMobile set, the on-screen run buttons drive the player: the run right ends 5
        // units past 2.5, and the run left then brings it back to 6.5, facing left again.
        Run("- 1", "set Player usingMobile true", "click Player RunMobileRight", "- 59");
        Assert.Equal(7.5f, X, 3);
        Run("click Player StopRunMobileRight", "- 30", "click Player RunMobileLeft", "- 11");
        Assert.Equal(6.5f, X, 3);
        Assert.Equal(-1f, Player.transform.localScale.x);
    }

    [Fact]
    public void JumpOnceUntilTheGroundIsReached()
    {
        // Only the later jump, made with D held, is checked for JumpSound playing; this first one
        // is checked for silence.
        Run("Space 1");
        Assert.True(VelocityY > 9f);
        Assert.False(Find<AudioSource>("JumpSound").isPlaying);
        // Ten frames into the jump the player is still airborne, so W does not jump again and the
        // speed has fallen below 7.
        Run("- 10", "W 1");
        Assert.True(VelocityY < 7f);
        // After 90 frames the player stands at y -3.5, the ground height DropStone also uses, and
        // W, UpArrow and the mobile Jumping call each launch a new jump.
        Run("- 90");
        Assert.Equal(-3.5f, Player.transform.position.y, 3);
        Run("D,W 1");
        Assert.True(VelocityY > 9f);
        Assert.True(Find<AudioSource>("JumpSound").isPlaying);
        Run("- 90", "UpArrow 1");
        Assert.True(VelocityY > 9f);
        Run("- 90", "set Player usingMobile true", "click Player Jumping");
        Assert.True(VelocityY > 9f);
    }

    [Fact]
    public void CrouchAtSpeedTwo()
    {
        // Crouching walks at speed 2, so 60 frames move 2 units, and both crouch flags are set.
        Run("S,D 60");
        Assert.Equal(2f, X, 3);
        Assert.True(PlayerBool("isCrouching"));
        Assert.True(PlayerBool("CrouchWalk"));
        // Once the S line ends, a one-frame C still leaves the crouch on; the next C line, two
        // frames long, ends it and restores speed 5.
        Run("C 1");
        Assert.True(PlayerBool("isCrouching"));
        Run("C 2");
        Assert.False(PlayerBool("isCrouching"));
        Assert.Equal(5f, Player.Speed);
        // On mobile, the crouch button with the run button walks from 2 to 4, again at speed 2,
        // and StopCrouch restores speed 5.
        Run("set Player usingMobile true", "click Player StartCrouch", "click Player RunMobileRight", "- 59");
        Assert.True(PlayerBool("CrouchWalk"));
        Assert.Equal(4f, X, 3);
        Run("click Player StopCrouch");
        Assert.False(PlayerBool("isCrouching"));
        Assert.Equal(5f, Player.Speed);
    }

    [Fact]
    public void AttackLastsThreeQuartersOfASecond()
    {
        // Mouse0, Q and the mobile Attack button each start an attack that is still on after 30
        // frames and over after 60. That brackets the 45 frames of three quarters of a second.
        foreach (string attack in new[] { "Mouse0 1", "Q 1", "click Player Attack" })
        {
            // The bool prints as True only for the click line, so the two key attacks are tried
            // with usingMobile off.
            Run("set Player usingMobile " + attack.StartsWith("click"), attack, "- 30");
            Assert.True(Player.isAttacking);
            Run("- 30");
            Assert.False(Player.isAttacking);
        }
    }

    [Fact]
    public void GravestoneInTheGraveyardAndWingsInTheAir()
    {
        // Near x 4.5, E starts an interaction that keeps the player still even with D held, hiding
        // Body while GraveStone shows. Two more frames bring Body back.
        WalkTo(4.5f);
        Run("E 1");
        float x = X;
        Run("E,D 12");
        Assert.True(Shown("GraveStone"));
        Assert.False(Shown("Body"));
        Assert.Equal(x, X);
        Run("- 2");
        Assert.True(Shown("Body"));

        // At 14, with a stone dropped half a unit ahead, one E sets Gravestone and the next E
        // clears it.
        WalkTo(14);
        DropStone(14.5f);
        Run("- 1", "E 1");
        Assert.True(Player.Gravestone);
        Run("E 1");
        Assert.False(Player.Gravestone);

        // With wings, a second W twenty frames into a jump still launches upward, which the plain
        // jump above does not allow.
        Run("set Player HasWings true");
        Assert.True(Shown("Wings"));
        Run("W 1", "- 20", "W 1");
        Assert.True(VelocityY > 9f);
    }

    [Fact]
    public void CameraAndSunFollowThePlayer()
    {
        Run("D 60", "Space 10");
        Vector3 camera = GameObject.Find("Camera").transform.position;
        // The camera follows x only, keeping y at 0 and z at -10 even mid-jump, and the sun stays
        // 6 units ahead of the player.
        Assert.Equal((X, 0f, -10f), (camera.x, camera.y, camera.z));
        Assert.Equal(X + 6, GameObject.Find("Sun").transform.position.x);
    }

    [Fact]
    public void ZombieClubHurtsAndAttacksKillIt()
    {
        Monster monster = Find<Monster>("Monster");
        // A stone that is not the player touches nothing that hurts, so health stays 100 until the
        // club lands for 7.5.
        DropStone(25.2f);
        Run("- 2");
        Assert.Equal(100f, Player.Health);
        Until(() => Player.Health < 100, "D");
        Assert.Equal(92.5f, Player.Health);
        Assert.True(CanvasBool("isTakingDamage"));
        Until(() => monster.isAttacking, "D");
        Run("- 30");
        Assert.False(CanvasBool("isTakingDamage"));
        // Each pass presses Q and then waits 50 frames, 51 in all, which is longer than one
        // 45-frame attack, so every press counts. The kill scores 100, and the player takes no
        // more damage afterwards.
        for (int i = 0; i < 8 && !monster.HasDied; i++)
        {
            Run("Q 1", "- 50");
        }
        Assert.True(monster.HasDied);
        Assert.Equal(100f, Find<Manager>("Manager").Score);
        Assert.Equal(92.5f, Player.Health);
    }

    [Fact]
    public void ShotgunManShootsAndDiesOnlyToAnAttack()
    {
        Animator man = Find<Animator>("ManWithShotgun");
        // Once the exclamation mark shows, the shot lands within 61 frames for 15 damage.
        Until(() => Shown("ExplinationMark"), "D");
        float health = Player.Health;
        Run("- 61");
        Assert.Equal(health - 15, Player.Health);
        // Walking up to the man does not kill him; backing off for 12 frames, attacking, and
        // walking 15 frames back in does, for 50 points.
        Until(() => Player.transform.position.x > man.transform.position.x - 1, "D");
        Run("- 10");
        Assert.False(man.GetBool("isDead"));
        Run("A 12", "Q 1", "D 15");
        Assert.True(man.GetBool("isDead"));
        Assert.Equal(50f, Find<Manager>("Manager").Score);
    }

    [Fact]
    public void BatsFlyToRandomPointsAndBite()
    {
        Transform point = GameObject.Find("BatPoint").transform;
        Transform flying = GameObject.Find("FlyingBatPoint").transform;
        // After 300 idle frames, the bat's target point has moved to another spot inside x 66 to
        // 76 and y -3.85 to 5, and the flying point stays within 15 units of the player.
        float firstX = point.position.x;
        Run("D 120", "- 300");
        Assert.NotEqual(firstX, point.position.x);
        Assert.InRange(point.position.x, 66f, 76f);
        Assert.InRange(point.position.y, -3.85f, 5f);
        Assert.InRange(flying.position.x, X - 15, X + 15);

        // Health is refilled before and after the walk, so only the bite is measured: one bite
        // costs 3.
        Run("set Player Health 100");
        WalkTo(71);
        Run("set Player Health 100");
        Until(() => Player.Health < 100);
        Assert.Equal(97f, Player.Health);
        Assert.True(CanvasBool("isTakingDamage"));
    }

    [Fact]
    public void SpikeHurtsAndHealthPackHeals()
    {
        // A stone resting on the spike leaves health at 100. The player then loses 12 on the spike
        // and gets 3 back from the pack, which disappears once used.
        DropStone(48);
        Run("- 2");
        Assert.Equal(100f, Player.Health);
        WalkTo(46);
        float health = Player.Health;
        WalkTo(48);
        Assert.Equal(health - 12, Player.Health);
        WalkTo(51);
        Assert.Equal(health - 9, Player.Health);
        Assert.False(Shown("HealthPack"));
    }

    /// <summary>
    /// Shared by two tests: two separate E presses at the box open it and show the key. The grab
    /// prompt appears 240 frames (four seconds) later, and a third E takes the key.
    /// </summary>
    void TakeKey()
    {
        WalkTo(55);
        Run("E 1", "E 1");
        Assert.True(Find<Animator>("Box").GetBool("isOpening"));
        Assert.True(Shown("OpenBoxText"));
        Assert.True(Shown("Key"));
        Run("- 240");
        Assert.True(Shown("GrabKeyText"));
        Run("E 1", "- 1");
    }

    [Fact]
    public void KeyBoxOpensThenGivesTheKeyAndNightFalls()
    {
        // Taking the key also switches the level from day to night.
        TakeKey();
        Assert.False(Shown("Key"));
        Assert.True(Find<Manager>("Manager").HasKey);
        Assert.True(Shown("NightObjects"));
        Assert.False(Shown("DayObjects"));
        Assert.True(Find<Animator>("Environment").GetBool("isNight"));
    }

    [Fact]
    public void GateOpensOnlyWithTheKeyAndWins()
    {
        // Without the key, E at the gate only shows NoKeyText; the A line then walks back toward
        // the box.
        WalkTo(59);
        Run("E 1");
        Assert.True(Shown("NoKeyText"));
        Assert.False(Shown("EscapeText"));
        Assert.True(Shown("GateMesh"));
        Run("A 48");
        TakeKey();
        WalkTo(59);
        Assert.True(Shown("EscapeText"));
        Assert.False(Shown("NoKeyText"));
        // The clock is read before the gate opens. After 120 frames the gate is gone, the win has
        // added 300 points, the pause button is hidden, and the clock has stopped.
        string clock = Label("TimeAlive");
        Run("E 1");
        Assert.True(Find<ParticleSystem>("GateParticles").isPlaying);
        Run("- 120");
        Assert.False(Shown("GateMesh"));
        Assert.Equal(300f, Find<Manager>("Manager").Score);
        Assert.True(Shown("WinCanvas"));
        Assert.True(CanvasBool("HasWon"));
        Assert.False(Shown("PauseButton"));
        Assert.Equal(clock, Label("TimeAlive"));
    }

    [Fact]
    public void ScoreClockAndHighScoreKeptPerDifficulty()
    {
        // 61 frames is just over one second, shown as 00:01. Adding 3480 gives 3541 frames, 59.02
        // seconds, shown as 00:59, and adding 60 more gives 3601 frames, 60.02 seconds, shown as
        // 01:00.
        Run("- 61");
        Assert.Equal("Time Alive: 00:01", Label("TimeAlive"));
        Run("- 3480");
        Assert.Equal("Time Alive: 00:59", Label("TimeAlive"));
        Run("- 60");
        Assert.Equal("Time Alive: 01:00", Label("TimeAlive"));
        // The health slider picks up the player's health within one frame.
        Run("set Player Health 40", "- 1");
        Assert.Equal(40f, Find<Slider>("Health").value);

        // The score is set directly, and two frames later all three labels show 150, the high
        // score included.
        Find<Manager>("Manager").Score = 150;
        Run("- 2");
        Assert.Equal("Score: 150", Label("Score"));
        Assert.Equal("Final Score: 150", Label("DeathScore"));
        Assert.Equal("High Score: 150", Label("HighScore"));

        // Setting path again drops the cached values, so the new Host reads the saved file: Medium
        // shows 0 and Easy keeps its own 150.
        PlayerPrefs.path = prefsFile;
        host = new Host();
        Run("click MainMenu Medium");
        Assert.Equal("High Score: 0", Label("HighScore"));
        Run("click Manager MainMenu", "click MainMenu Easy");
        Assert.Equal("High Score: 150", Label("HighScore"));
    }

    [Fact]
    public void DeathStopsThePlayThenRestartOrMenu()
    {
        // The test waits at x 35 until the player dies, then checks the blood, the dead flag, a z
        // angle of -1, and a body no longer held upright.
        WalkTo(35);
        Until(() => Player.isDead);
        Assert.True(Find<ParticleSystem>("Blood").isPlaying);
        Assert.True(PlayerBool("isDead"));
        Assert.Equal(-1f, Player.transform.eulerAngles.z);
        Assert.Equal(RigidbodyConstraints2D.None, Find<Rigidbody2D>("Player").constraints);
        string clock = Label("TimeAlive");
        // Two seconds of D neither move the player from 35 (to the nearest unit) nor advance the
        // clock.
        Run("D 120");
        Assert.Equal(clock, Label("TimeAlive"));
        Assert.Equal(35f, X, 0);
        Assert.True(CanvasBool("isDead"));
        Assert.False(Shown("PauseButton"));
        Assert.False(Shown("MobileButtons"));

        // R restarts at full health at x 0, so health is set back to 0 before M returns to the
        // menu.
        Run("R 1");
        Assert.Equal(100f, Player.Health);
        Assert.Equal(0f, X);
        Run("set Player Health 0", "M 1");
        Assert.Equal("MainMenu", SceneManager.activeSceneName);
    }

    [Fact]
    public void PauseStopsInputAndSwitchesPanels()
    {
        // While paused, D moves neither the player nor the shotgun man.
        WalkTo(36);
        Run("Escape 1");
        float x = X;
        float man = GameObject.Find("ManWithShotgun").transform.position.x;
        Run("D 60");
        Assert.Equal(x, X);
        Assert.Equal(man, GameObject.Find("ManWithShotgun").transform.position.x);
        Assert.True(CanvasBool("isPaused"));
        Assert.False(Shown("MobileButtons"));

        string[] panels = { "MainPauseMenu", "OptionsMenu", "Controls" };
        // Each pause button shows exactly its own panel, and Escape from Options both unpauses and
        // resets to MainPauseMenu.
        foreach ((string button, string panel) in new[] { ("Options", "OptionsMenu"), ("Controls", "Controls"), ("BackOptionsMenu", "MainPauseMenu") })
        {
            Run("click Manager " + button);
            Assert.Equal(new[] { panel }, ShownOf(panels));
        }
        Run("click Manager Options", "Escape 1");
        Assert.False(CanvasBool("isPaused"));
        Assert.Equal(new[] { "MainPauseMenu" }, ShownOf(panels));
        Run("click Manager SwitchPause");
        Assert.True(CanvasBool("isPaused"));
        // Resume gives movement back, Restart returns the player to x 0, and MainMenu loads the
        // menu scene.
        Run("click Manager Resume", "D 12");
        Assert.False(CanvasBool("isPaused"));
        Assert.True(X > x);

        Run("click Manager Restart");
        Assert.Equal(0f, X);
        Run("click Manager MainMenu");
        Assert.Equal("MainMenu", SceneManager.activeSceneName);
    }

    [Fact]
    public void LevelTextShowsFromTheNextFrame()
    {
        // LevelText is absent until EnableObject and absent again after DisableObject.
        Assert.False(Shown("LevelText"));
        Run("click LevelTexts EnableObject");
        Assert.True(Shown("LevelText"));
        Run("click LevelTexts DisableObject");
        Assert.False(Shown("LevelText"));
    }
}
