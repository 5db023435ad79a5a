// The host's loop: plays one line of input ("SECONDS [NAME ...]", see README.md) and reports the
// state of the fight in a status line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Turns one input line into frames and reports the fight afterwards. Play holds the line's keys
/// and buttons through Engine.Hold, sets the stick axes, runs the frames and then releases
/// everything. Status finds the camera, health manager and player by tag and adds Arena's panels
/// and time text, so it needs a built arena.
/// </summary>
public static class Host
{
    // Runs the line's time with its inputs held, then lets them go; false when it can't be read.
    public static bool Play(string line)
    {
        // Program passes only trimmed, non-empty lines, so words[0] exists.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (!float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0f) return false;
        var held = new List<string>();
        float x = 0f, y = 0f;
        foreach (string word in words.Skip(1))
        {
            string[] stick = word.StartsWith("stick=") ? word.Substring(6).Split(',') : null;
            // KeyCode names match case-sensitively. Any other word must be stick=X,Y, and the last
            // one wins; a bad word returns false before Engine.Hold, so nothing is applied.
            if (word == "shoot" || word == "dodge" || Enum.IsDefined(typeof(KeyCode), word)) held.Add(word);
            else if (stick == null || stick.Length != 2
                || !float.TryParse(stick[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                || !float.TryParse(stick[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) return false;
        }
        Engine.Hold(held);
        CrossPlatformInputManager.SetAxis("Horizontal", x);
        CrossPlatformInputManager.SetAxis("Vertical", y);
        // The frame count is seconds / Step rounded: 1 s gives 50 frames, 0.01 s gives 0.
        for (int i = 0; i < Math.Round(seconds / Engine.Step) && !Engine.HasQuit; i++) Engine.Frame();
        // Each name is marked as let go on the next frame, so the next line's first frame reports
        // GetButtonUp, unless that line holds the name again.
        Engine.Hold(new string[0]);
        CrossPlatformInputManager.SetAxis("Horizontal", 0f);
        CrossPlatformInputManager.SetAxis("Vertical", 0f);
        return true;
    }

    public static string Status()
    {
        camerascript cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<camerascript>();
        healthbarscripts health = GameObject.FindGameObjectWithTag("healthmanager").GetComponent<healthbarscripts>();
        playerscript player = GameObject.FindGameObjectWithTag("Player").GetComponent<playerscript>();
        List<string> showing = Arena.Panels.Where(p => p.activeInHierarchy).Select(p => p.name).ToList();
        // The final panel counts as shown once its alpha is above 0, and it is listed first.
        if (player.finalpanel.GetComponent<Image>().color.a > 0f) showing.Insert(0, "final panel");
        string status = string.Format(CultureInfo.InvariantCulture, "t={0:0.00} phase={1} player={2:0.0} boss={3:0.0} hits={4} at={5} camera={6}",
            Time.time, cam.bossphase, health.playerhealth, health.bosshealth, bodyscript.bodyhitcount, player.transform.position, cam.transform.position);
        if (player.won) status += " won";
        if (health.playerdead) status += " dead";
        if (Application.platform == RuntimePlatform.Android)
            status += $" buttons={player.shootbutton.GetComponent<Image>().sprite.name},{player.dodgebutton.GetComponent<Image>().sprite.name}";
        status += " panels=" + (showing.Count == 0 ? "none" : string.Join(",", showing));
        if (Arena.TimeTaken.gameObject.activeInHierarchy) status += " | " + Arena.TimeTaken.text;
        return status;
    }
}
