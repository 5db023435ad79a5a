// The rules that the jobs rest on: which fist attacks, which bar fades, when the head can be hurt.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Rules : Fight
{
    [Fact]
    public void TheRightFistTakesTheFirstHitsThenTheFistOnThePlayersSideOnceTheOtherHasLanded()
    {
        Host.Play("0.5 UpArrow");
        // The player walks in and is then moved to x = 3 before shooting.
        Player.transform.position = new Vector3(3f, 1f, -9.5f);
        Host.Play("0.02 Z");
        Until(() => bodyscript.bodyhitcount == 1);
        Engine.Frame();
        rightfistscript right = Tagged("rightfist").GetComponent<rightfistscript>();
        leftfistscript left = Tagged("leftfist").GetComponent<leftfistscript>();
        // The first hit makes the right fist smash and follow the player while the left stays
        // back.
        Assert.Equal((true, false, true), (right.smash, left.smash, rightfistscript.rightfollowplayer));
        Until(() => right.smashedatleastonce);
        Engine.Frame();
        // On the frame after the right fist's first smash, the left takes over; only its hand's
        // Animator has raisehand true.
        Assert.Equal((false, true, true), (right.smash, left.smash, leftfistscript.leftfollowplayer));
        Assert.True(left.hand.GetComponent<Animator>().GetBool("raisehand"));
        Assert.False(right.hand.GetComponent<Animator>().GetBool("raisehand"));
    }

    [Fact]
    public void AHealthChangeFadesTheBarOfTheSideThatLosesThePlayersFirst()
    {
        Image player = Tagged("playerbar").GetComponent<Image>(), boss = Tagged("bossbar").GetComponent<Image>();
        Health.changehealthamounts(-4f, 4f);
        // -4 to the player and +4 to the boss fade the player's bar to alpha 0.4 while the boss
        // bar stays at 1.
        Assert.Equal((0.4f, 1f), (player.color.a, boss.color.a));
        Host.Play("0.12");
        Assert.Equal(1f, player.color.a);
        Health.changehealthamounts(0.9f, -0.9f);
        Assert.Equal((1f, 0.4f), (player.color.a, boss.color.a));
        // 50 - 4 + 0.9 = 46.9 for the player and 50 + 4 - 0.9 = 53.1 for the boss.
        Assert.Equal((46.9f, 53.1f), (Health.playerhealth, Health.bosshealth));
    }

    [Fact]
    public void InPhaseThreeThePlayerFacesTheHeadWhichArrowsHurtExceptWhileItIsSeeThrough()
    {
        ToPhase(3);
        Health.playerhealth = 1000f;
        GameObject head = Tagged("enemy");
        Assert.Equal("Head", head.name);
        Host.Play("1");
        // After a second the player's forward has no x part, to three places.
        Assert.Equal(0f, Player.transform.forward.x, 3);
        float boss = Health.bosshealth;
        Host.Play("0.02 Z");
        Until(() => Health.bosshealth < boss);
        // In phase 3 an arrow hit on the head costs the boss 1.5.
        Assert.Equal(boss - 1.5f, Health.bosshealth);
        Host.Play("9");
        Assert.Equal((Layer("monsterheadinvisible"), 0.387f), (head.layer, head.GetComponent<SpriteRenderer>().color.a));
        boss = Health.bosshealth;
        Host.Play("1 Z");
        // Once the head is see-through, a second of shooting must change boss health by a whole
        // multiple of ten, so a single 1.5 arrow hit would fail the check.
        Assert.Equal(0f, (Health.bosshealth - boss) % 10f, 3);
    }
}
