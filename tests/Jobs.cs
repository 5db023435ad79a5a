// One test for each job of the fight, played through the arena that the start builds.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Jobs : Fight
{
    /// <summary>
    /// A frame lasts 0.02 s (Until allows 1000 frames for 20 s), so Host.Play times of 0.02 and
    /// 0.04 below are one and two frames.
    /// </summary>
    [Fact]
    public void TheFightStartsWithPanelsHiddenTheTutorialShownAndBothBarsHalfFull()
    {
        Assert.Equal(0, Cam.bossphase);
        // Of all the panels in Arena.Panels, only the one named tutorial is active at the start.
        Assert.Equal(new[] { "tutorial" }, Arena.Panels.Where(p => p.activeInHierarchy).Select(p => p.name));
        // The final panel exists from the start but is fully transparent; the dead-player test
        // sees its alpha rise above zero.
        Assert.Equal(0f, Hero.finalpanel.GetComponent<Image>().color.a);
        // Each side starts at 50 health, and a bar shows health over 100: the bar test below finds
        // that 30 health gives 0.3.
        Assert.Equal(0.5f, Tagged("playerbar").GetComponent<Image>().fillAmount);
        Assert.Equal(0.5f, Tagged("bossbar").GetComponent<Image>().fillAmount);
        // The camera's source2 plays during the fight; the death and win tests check that it
        // stops.
        Assert.True(Cam.source2.isPlaying);
    }

    [Fact]
    public void KeysMoveThePlayerTowardAndAwayFromTheBossAndStrafeAroundIt()
    {
        // This local function reads both positions on each call, so each measurement follows the
        // Play calls made before it.
        float Distance() => Vector3.Distance(Player.transform.position, Tagged("enemy").transform.position);
        float start = Distance();
        Host.Play("0.1 UpArrow");
        Assert.True(Distance() < start - 5f);
        float near = Distance();
        // S backs the player away from the boss by more than five units in 0.1 s, as UpArrow
        // closed in by more than five.
        Host.Play("0.1 S");
        Assert.True(Distance() > near + 5f);
        // One frame with nothing held comes before the reference distance for the strafe is taken.
        Host.Play("0.02");
        float round = Distance();
        Host.Play("1 RightArrow");
        Assert.True(Player.transform.position.x > 3f);
        // A second of RightArrow carries the player more than three units sideways but keeps the
        // same distance to two places, so strafing circles the boss.
        Assert.Equal(round, Distance(), 2);
    }

    [Fact]
    public void DodgeDashesInTheHeldDirectionOnTheDodgingLayerAndNotWithoutADirection()
    {
        Vector3 before = Player.transform.position;
        // X with no direction held leaves the player in place and on the Player layer.
        Host.Play("0.1 X");
        Near(before, Player.transform.position);
        Assert.Equal(Layer("Player"), Player.layer);
        // D is held alone for two frames before X joins it, so a direction is already held when
        // the dodge starts.
        Host.Play("0.04 D");
        Host.Play("0.1 D X");
        Assert.Equal(Layer("dodging"), Player.layer);
        // Within 0.3 s the dodge has ended and the layer is Player again, and the dash has carried
        // the player over five units along +x, the way D points.
        Host.Play("0.3");
        Assert.Equal(Layer("Player"), Player.layer);
        Assert.True(Player.transform.position.x > before.x + 5f);
    }

    [Fact]
    public void AnArrowFliesFromTheSpawnPointHitsAndLeavesADustCloudThatFacesThePlayerAndGoes()
    {
        // A single frame of Z shoots: it hides the tutorial and prints the arrow sound once.
        Host.Play("0.02 Z");
        Assert.False(Hero.tutorial.activeSelf);
        Assert.Equal(1, Printed("sound arrow"));
        Until(() => Tagged("arrow") != null);
        Near(Hero.arrowspawnpoint.position, Tagged("arrow").transform.position);
        // An arrow's end shows as a dust cloud; by then the body hit count is one and nothing is
        // tagged arrow.
        Until(() => GameObject.Find("arrow cloud(Clone)") != null);
        Assert.Equal(1, bodyscript.bodyhitcount);
        Assert.Null(Tagged("arrow"));
        // The cloud gets one frame to turn before its facing is checked.
        Engine.Frame();
        Transform cloud = GameObject.Find("arrow cloud(Clone)").transform;
        Vector3 toPlayer = Player.transform.position - cloud.position;
        // The y part of the direction to the player is dropped before normalizing, so the cloud's
        // forward must have no vertical part.
        Near(new Vector3(toPlayer.x, 0f, toPlayer.z).normalized, cloud.forward);
        Until(() => GameObject.Find("arrow cloud(Clone)") == null);
    }

    [Fact]
    public void BodyHitsFlashCountStartTheClockAndDamageTheBossByPhase()
    {
        SpriteRenderer body = Tagged("enemy").GetComponent<SpriteRenderer>();
        // Fires one frame of Z and waits for the static count to rise by one, so each call stands
        // for one landed arrow.
        void Shoot()
        {
            int hits = bodyscript.bodyhitcount;
            Host.Play("0.02 Z");
            Until(() => bodyscript.bodyhitcount == hits + 1);
        }
        Host.Play("0.5 UpArrow");
        Shoot();
        // The first hit turns the body red, sets the boss to 50, starts phase 1 and records the
        // start time on that same frame.
        Assert.Equal((1f, 0f, 0f), (body.color.r, body.color.g, body.color.b));
        Assert.Equal(50f, Health.bosshealth);
        Assert.Equal(1, Cam.bossphase);
        Assert.Equal(Time.time, Cam.starttime);
        // After 0.12 s the body's green is back to 1, so the flash has ended.
        Host.Play("0.12");
        Assert.Equal(1f, body.color.g);
        Shoot();
        // In phase 1 a body hit moves 0.9 from boss to player: 50 - 0.9 = 49.1 and 50 + 0.9 =
        // 50.9.
        Assert.Equal((50.9f, 49.1f), (Health.playerhealth, Health.bosshealth));
        Shoot();
        Shoot();
        // Zero boss health for one frame moves the fight to phase 2 and refills both sides to 50,
        // so hits three and four leave no trace in the next check.
        Health.bosshealth = 0f;
        Engine.Frame();
        Shoot();
        // In phase 2 a hit moves 1.5: 50 + 1.5 = 51.5 for the player and 50 - 1.5 = 48.5 for the
        // boss.
        Assert.Equal((2, 51.5f, 48.5f), (Cam.bossphase, Health.playerhealth, Health.bosshealth));
        Assert.Equal(5, bodyscript.bodyhitcount);
    }

    [Fact]
    public void InPhaseOneAFistChasesThePlayerAndSmashesEveryThreeSecondsCostingFifteen()
    {
        ToPhase(1);
        GameObject fist = Tagged("rightfist");
        SpriteRenderer shadow = Tagged("rightshadow").GetComponent<SpriteRenderer>();
        Vector3 stand = Cam.transform.position;
        float health = Health.playerhealth;
        // The right shadow turns red when the fist is over the smash position, within 0.5 of that
        // spot raised to height 1.
        Until(() => shadow.color.r == 1f);
        Vector3 target = Tagged("smashpos").transform.position;
        Assert.True(Vector3.Distance(fist.transform.position, new Vector3(target.x, 1f, target.z)) < 0.5f);
        Until(() => Printed("sound handsmash") == 1);
        // The smash has taken exactly 15 health by the frame its sound prints, and a frame later
        // the camera has moved.
        Assert.Equal(health - 15f, Health.playerhealth);
        Engine.Frame();
        Assert.NotEqual(stand, Cam.transform.position);
        Until(() => shadow.color.r == 0f);
        // Three more seconds bring a second smash, so the count is two.
        Host.Play("3");
        Assert.Equal(2, Printed("sound handsmash"));
    }

    [Fact]
    public void InPhaseTwoTheFistsTakeTurnsAtTheirStationsAndFireProjectilesThatCostFourAndExplode()
    {
        ToPhase(2);
        rightfistscript right = Tagged("rightfist").GetComponent<rightfistscript>();
        // ToPhase leaves the player at 50, so falling below 50 means the first projectiles have
        // landed.
        Until(() => Health.playerhealth < 50f);
        // Both fists fire together from stations alike, so their first shots land on the same frame.
        Assert.Equal((2, 42f, 58f), (Printed("sound playerhurt"), Health.playerhealth, Health.bosshealth));
        Assert.NotNull(GameObject.Find("explosion(Clone)"));
        // The right fist starts at shoothandpos and, four seconds later, stands at shoothandpos1,
        // each within 0.1.
        Near(right.shoothandpos.position, right.transform.position, 0.1f);
        Host.Play("4");
        Near(right.shoothandpos1.position, right.transform.position, 0.1f);
        Assert.True(Printed("sound enemyproj") > 20);
    }

    [Fact]
    public void InPhaseThreeTheHeadGlidesInFiresTwentyPairsDropsFiveHandsShootsAndStartsOver()
    {
        ToPhase(3);
        // This much health keeps the player alive through the 21 s played below.
        Health.playerhealth = 1000f;
        Transform head = Tagged("enemy").transform;
        Host.Play("8");
        // After eight seconds the head rests at (0, 1, 0) and 20 projectile sounds have printed.
        Near(new Vector3(0f, 1f, 0f), head.position);
        Assert.Equal(20, Printed("sound enemyproj"));
        Host.Play("9");
        // Nine more seconds bring five hand smashes and one face projectile; four more push the
        // projectile sounds past 20.
        Assert.Equal(5, Printed("sound handsmash"));
        Assert.Equal(1, Printed("sound bossfaceproj"));
        Host.Play("4");
        Assert.True(Printed("sound enemyproj") > 20);
    }

    [Fact]
    public void BarsFollowHealthAndASpentBossAdvancesThePhaseAndRefillsBoth()
    {
        ToPhase(1);
        Health.playerhealth = 30f;
        Engine.Frame();
        // 30 health gives a fill of 30 / 100 = 0.3, checked to three places.
        Assert.Equal(0.3f, Tagged("playerbar").GetComponent<Image>().fillAmount, 3);
        Health.bosshealth = 0f;
        Engine.Frame();
        // The next frame after the boss reaches zero starts phase 2, sets both sides to 50 and
        // plays the explosion sound once.
        Assert.Equal((2, 50f, 50f), (Cam.bossphase, Health.playerhealth, Health.bosshealth));
        Assert.Equal(1, Printed("sound bodypartexplosion"));
        Engine.Frame();
        // The boss bar shows the refill one frame later.
        Assert.Equal(0.5f, Tagged("bossbar").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void AHurtPlayerFlashesShowsTheDamagePanelCriesOutAndIsBrieflyOutOfReach()
    {
        ToPhase(1);
        SpriteRenderer look = Player.GetComponent<SpriteRenderer>();
        float health = Health.playerhealth;
        Until(() => Health.playerhealth < health);
        Assert.Equal((1f, 0f, 0f), (look.color.r, look.color.g, look.color.b));
        Assert.True(Hero.damagepanel.activeSelf);
        Assert.Equal(1, Printed("sound playerhurt"));
        Assert.Equal(1, Printed("log Smashed"));
        // After 0.06 s the player is on the Playersmashed layer; at 0.12 s the panel is hidden and
        // green is back; by 0.92 s the layer is Player again.
        Host.Play("0.06");
        Assert.Equal(Layer("Playersmashed"), Player.layer);
        Host.Play("0.06");
        Assert.False(Hero.damagepanel.activeSelf);
        Assert.Equal(1f, look.color.g);
        Host.Play("0.8");
        Assert.Equal(Layer("Player"), Player.layer);
    }

    [Fact]
    public void ADeadPlayerRestartsTheArenaThreeSecondsLaterOrOnSpaceOrDodge()
    {
        Health.playerhealth = 0f;
        Host.Play("0.1");
        Assert.True(Health.playerdead);
        // After 0.1 s at zero health the player is dead, the final panel has begun to show and
        // source2 has stopped.
        Assert.True(Hero.finalpanel.GetComponent<Image>().color.a > 0f);
        Assert.False(Cam.source2.isPlaying);
        Host.Play("3.5");
        // Printed counts every scene arena line since the test began, so the counts below add up
        // across restarts.
        Assert.Equal(1, Printed("scene arena"));
        Host.Play("1");
        Assert.Equal(2, Printed("scene arena"));
        Assert.False(Health.playerdead);
        // After each fresh death, each of these two inputs reloads the arena once, which takes the
        // count from 2 to 4.
        foreach (string restart in new[] { "Space", "dodge" })
        {
            Health.playerhealth = 0f;
            Host.Play("0.1");
            Host.Play("0.04 " + restart);
        }
        Assert.Equal(4, Printed("scene arena"));
    }

    [Fact]
    public void EQuits()
    {
        Host.Play("0.02 E");
        Assert.True(Engine.HasQuit);
        Assert.Equal(1, Printed("quit"));
    }

    [Fact]
    public void KillingTheHeadOpensTheGiantsEyesAndShowsTheWinPanelWithTheTimeTaken()
    {
        ToPhase(3);
        headscript head = Tagged("enemy").GetComponent<headscript>();
        // Zero boss health one second into phase 3 has killed the head within 0.6 s.
        Host.Play("1");
        Health.bosshealth = 0f;
        Host.Play("0.6");
        Assert.True(head.dead);
        Assert.True(head.finaldeathpanel.activeSelf);
        Assert.Equal(1, Printed("sound finalwin"));
        Host.Play("2");
        Assert.True(Hero.won);
        // Resources.Load names each asset by its path, so the sprite name is the path that the
        // giants' sprite was loaded from.
        Assert.All(GameObject.FindGameObjectsWithTag("backgroundgiant").Select(g => g.GetComponent<SpriteRenderer>()),
            giant => Assert.Equal(("giant with eyes open", 0.291f), (giant.sprite.name, giant.color.a)));
        Assert.Equal(1, Printed("sound giantsawake"));
        Host.Play("3");
        Assert.True(Hero.finalwinnerpanel.activeSelf);
        // Application.platform stays LinuxPlayer unless it is set, so the PC restart is found and
        // the mobile one is not.
        Assert.NotNull(GameObject.Find("PC restart"));
        Assert.Null(GameObject.Find("mobile restart"));
        // Minutes are 0 here and seconds are the whole part of endtime - starttime; 40.7 s would
        // read 0 mins 40 seconds.
        Assert.Equal($"Time taken = 0 mins {(int)(Cam.endtime - Cam.starttime)} seconds", Arena.TimeTaken.text);
        Assert.False(Cam.source2.isPlaying);
        Assert.DoesNotContain("error", output.ToString());
    }

    [Fact]
    public void EachSoundNamePlaysItsClip()
    {
        // Keys are the names given to playsound; values are the clip names that PlayOneShot prints
        // after "sound ".
        var clips = new Dictionary<string, string>
        {
            ["arrowsound"] = "arrow", ["bossproj"] = "enemyproj", ["handsmash"] = "handsmash", ["playerhit"] = "playerhurt",
            ["bossfaceproj"] = "bossfaceproj", ["bodypartexplosion"] = "bodypartexplosion", ["finalwin"] = "finalwin", ["giantsawake"] = "giantsawake",
        };
        foreach (var clip in clips)
        {
            soundmanagerscript.playsound(clip.Key);
            // EndsWith requires each call's own line to be the last one printed, so a call that
            // printed nothing would leave the previous clip's line and fail.
            Assert.EndsWith("sound " + clip.Value + "\n", output.ToString());
        }
    }

    [Fact]
    public void ACameraShakeJoltsTheCameraThenPutsItBackExactly()
    {
        Vector3 stand = Cam.transform.position;
        Cam.camerashake();
        Engine.Frame();
        Assert.NotEqual(stand, Cam.transform.position);
        Near(stand, Cam.transform.position, 1f);
        Host.Play("0.3");
        // One frame after the shake the camera is off its spot by at most 1 unit; after 0.3 s
        // Assert.Equal, not Near, finds it exactly back.
        Assert.Equal(stand, Cam.transform.position);
    }

    [Fact]
    public void OnAndroidTheStickMovesAndTheOnScreenButtonsShootDodgeAndShowWhetherPressed()
    {
        // Starting again with true gives the Android arena: the tutorial is hidden and the stick
        // and on-screen buttons drive the player.
        Arena.Start(true);
        Assert.False(Hero.tutorial.activeSelf);
        Image shoot = Hero.shootbutton.GetComponent<Image>(), dodge = Hero.dodgebutton.GetComponent<Image>();
        Vector3 start = Player.transform.position;
        Host.Play("0.1 stick=0,1");
        // stick=0,1 moves the player over five units along +z in 0.1 s; stick=1,0 then moves it
        // along +x.
        Assert.True(Player.transform.position.z > start.z + 5f);
        Host.Play("0.5 stick=1,0");
        Assert.True(Player.transform.position.x > 1f);
        Host.Play("0.02 shoot");
        // The button shows the very pressed sprite object, hence Assert.Same, and 0.2 s later the
        // unpressed one again.
        Assert.Same(Hero.shootpressed, shoot.sprite);
        Assert.Equal(1, Printed("sound arrow"));
        Host.Play("0.2");
        Assert.Same(Hero.shootunpressed, shoot.sprite);
        // As with D and X on the keyboard, the stick is held for two frames before dodge joins it.
        Host.Play("0.04 stick=1,0");
        Host.Play("0.04 stick=1,0 dodge");
        Assert.Equal(Layer("dodging"), Player.layer);
        Assert.Same(Hero.dodgepressed, dodge.sprite);
        Host.Play("0.02");
        Assert.Same(Hero.dodgeunpressed, dodge.sprite);
    }
}
