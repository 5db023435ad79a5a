// Each test starts the arena afresh from example/, as the start does, and plays it; the engine
// stand-in is one shared world, so tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Fight
{
    protected readonly StringWriter output = new StringWriter();

    protected Fight()
    {
        Engine.Out = output;
        Arena.Start(false);
    }

    protected static GameObject Tagged(string tag) => GameObject.FindGameObjectWithTag(tag);
    protected static camerascript Cam => Tagged("MainCamera").GetComponent<camerascript>();
    protected static healthbarscripts Health => Tagged("healthmanager").GetComponent<healthbarscripts>();
    protected static GameObject Player => Tagged("Player");
    protected static playerscript Hero => Player.GetComponent<playerscript>();
    protected static int Layer(string name) => LayerMask.NameToLayer(name);

    protected int Printed(string line) => output.ToString().Split('\n').Count(l => l == line);

    // Runs frames until the condition holds, failing after 20 s of game time.
    protected static void Until(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++) Engine.Frame();
        Assert.True(done());
    }

    protected static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) =>
        Assert.True((expected - actual).magnitude <= within, $"expected {expected}, got {actual}");

    // Walks up to the boss and shoots it well past its first hits, lets the arrows land, then spends the boss's health
    // until the fight reaches the phase.
    protected static void ToPhase(int phase)
    {
        Host.Play("0.5 UpArrow");
        Host.Play("1 Z");
        Host.Play("0.2");
        while (Cam.bossphase < phase)
        {
            Health.bosshealth = 0f;
            Engine.Frame();
        }
    }
}
