// The host's part: builds the arena from the game's scripts as its scene file would (objects, tags,
// names, layers, prefabs and animation clips) and registers it as the scene "arena". Sizes, places
// and clip times are this host's choice; sprites and sounds are blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the arena scene in code and starts it. Start resets the engine, picks the platform,
/// registers Build under the scene name and loads it. Build makes every object through the small
/// helpers: Make for each object, Ball for colliders, Panel for UI images, Station for fixed
/// points, and Projectile and Fist for repeated shapes. It then wires the scripts' public fields to
/// those objects. Prefabs are built first and taken out of the scene with Engine.Prefab, so scripts
/// get them only as templates. Panels and TimeTaken are static, live on past a build, and are read
/// by Host.Status.
/// </summary>
public static class Arena
{
    public const string Scene = "arena";

    // The UI panels that the status line reports, and the time-taken text: refilled on each build.
    public static readonly List<GameObject> Panels = new List<GameObject>();
    public static Text TimeTaken;

    // Starts the arena afresh at time 0, as on PC or as on Android.
    public static void Start(bool android)
    {
        // Reset comes first: it marks every object of an earlier run destroyed, drops pending
        // invokes and destroys, clears held input and sets frame and clock to 0, so a restart
        // never mixes with the last fight.
        Engine.Reset();
        // This is set before any script's Start runs, since they start in the frame below, and
        // Host.Status reads it again; any value but android gives LinuxPlayer.
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        SceneManager.Register(Scene, Build);
        SceneManager.LoadScene(Scene);
        // Engine.Frame first calls SceneManager.LoadPending, then runs Start on each active script
        // and one FixedUpdate and Update, so the fight is running before the first input line;
        // Time.time is then one Step, 0.02.
        Engine.Frame();
    }

    /// <summary>
    /// A null tag becomes "Untagged". SetParent with worldPositionStays false, followed by setting
    /// localPosition, makes at relative to the parent, or a world point when there is none: (0, 2,
    /// 1.5) under the player at (0, 1, -30) lands at (0, 3, -28.5).
    /// </summary>
    static GameObject Make(string name, string tag, Vector3 at, Transform parent = null, int layer = 0)
    {
        var go = new GameObject(name) { tag = tag ?? "Untagged", layer = layer };
        go.transform.SetParent(parent, false);
        go.transform.localPosition = at;
        return go;
    }

    /// <summary>
    /// Every ball gets a SphereCollider of the given radius; only the moving ones (arrows,
    /// projectiles, the player) also get a Rigidbody.
    /// </summary>
    static void Ball(GameObject go, float radius, bool moving = false)
    {
        go.AddComponent<SphereCollider>().radius = radius;
        if (moving) go.AddComponent<Rigidbody>();
    }

    /// <summary>
    /// These sprites carry only a name, and Host.Status reports the button sprites by that name.
    /// </summary>
    static Sprite Blank(string name) => new Sprite { name = name };

    /// <summary>
    /// A parentless, untagged empty object whose world position is its only use, handed to scripts
    /// as a fixed place such as origpos, shoothandpos or headpos.
    /// </summary>
    static Transform Station(string name, float x, float y, float z) => Make(name, null, new Vector3(x, y, z)).transform;

    /// <summary>
    /// An inactive panel is not activeInHierarchy, so it stays out of the status line until a
    /// script activates it; reported: false keeps a panel out of Panels whatever its state.
    /// </summary>
    static Image Panel(string name, string tag, Color color, bool active = true, Transform parent = null, bool reported = true)
    {
        GameObject go = Make(name, tag, Vector3.zero, parent);
        go.SetActive(active);
        if (reported) Panels.Add(go);
        Image image = go.AddComponent<Image>();
        image.color = color;
        return image;
    }

    static void Build()
    {
        int player = LayerMask.NameToLayer("Player"), dodging = LayerMask.NameToLayer("dodging"), smashed = LayerMask.NameToLayer("Playersmashed");
        int head = LayerMask.NameToLayer("monsterhead"), invisible = LayerMask.NameToLayer("monsterheadinvisible");
        int arrows = LayerMask.NameToLayer("arrow"), boss = LayerMask.NameToLayer("boss"), attacks = LayerMask.NameToLayer("bossattack");
        // Boss attacks ignore the dodging, Playersmashed, boss and both head layers, and each
        // other; the Player layer is left out, so attacks can still meet it.
        foreach (int layer in new[] { dodging, smashed, boss, head, invisible, attacks }) Physics.IgnoreLayerCollision(attacks, layer);
        // Arrows ignore the player's three layers and the invisible head layer, but not
        // monsterhead or boss, so contacts with the head and body remain.
        foreach (int layer in new[] { player, dodging, smashed, invisible }) Physics.IgnoreLayerCollision(arrows, layer);

        // Prefabs: copied by Instantiate, never in the scene themselves.
        GameObject cloud = Make("arrow cloud", null, Vector3.zero);
        // The clip goes under a null name, the name Engine.Frame passes to Play when an animator
        // first becomes active; each pair is a time and a script method name.
        cloud.AddComponent<Animator>().AddClip(null, (0.3f, "removecloud"));
        cloud.AddComponent<arrowdustcloudscript>();
        GameObject arrow = Make("arrow", "arrow", Vector3.zero, null, arrows);
        Ball(arrow, 0.25f, true);
        // Engine.Prefab returns the object it removes, so the cloud is removed and handed over in
        // one step. Instantiate remaps only fields that point inside the copied tree, so every
        // arrow copy keeps pointing at this cloud prefab.
        arrow.AddComponent<arrowscript>().arrowcloud = Engine.Prefab(cloud);
        GameObject explosion = Make("explosion", null, Vector3.zero);
        explosion.AddComponent<Animator>().AddClip(null, (0.3f, "finished"));
        explosion.AddComponent<projectileexplosionscript>();
        // The plain projectile gets the explosion prefab; the face projectile gets null for its
        // explosion.
        GameObject projectile = Projectile("projectile", "projectile", Engine.Prefab(explosion), attacks);
        GameObject faceprojectile = Projectile("face projectile", "faceproj", null, attacks);
        GameObject handprojectile = Make("hand projectile", null, Vector3.zero);
        // The hand is the only child, 1 unit above an empty root; that root is what the head
        // holder's script receives as handproj.
        GameObject hand = Make("hand", "handproj", new Vector3(0f, 1f, 0f), handprojectile.transform, attacks);
        Ball(hand, 1.5f);
        hand.AddComponent<Animator>().AddClip(null, (0.3f, "smashed"), (0.6f, "Stopprojectile"));
        hand.AddComponent<handprojectilescript>();
        // Prefab removes an object with the children it has at that moment, so this runs after
        // every child (explosionpos, hand) is attached; cloud and explosion were already removed
        // when handed over.
        foreach (GameObject prefab in new[] { arrow, projectile, faceprojectile, handprojectile }) Engine.Prefab(prefab);

        GameObject cam = Make("Main Camera", "MainCamera", new Vector3(0f, 20f, -60f));
        cam.AddComponent<Camera>();
        AudioSource music = cam.AddComponent<AudioSource>();
        // The music starts as the camera is built, before any Start, and camerascript keeps it as
        // source2.
        music.Play();
        cam.AddComponent<camerascript>().source2 = music;
        GameObject sound = Make("Sound manager", null, Vector3.zero);
        sound.AddComponent<AudioSource>();
        sound.AddComponent<soundmanagerscript>();
        Make("Health manager", "healthmanager", Vector3.zero).AddComponent<healthbarscripts>();

        // Panels is static and Reset leaves it alone. A rebuild would otherwise keep the last
        // run's panels, which still read as active, and Host.Status would list them twice.
        Panels.Clear();
        Panel("player bar", "playerbar", new Color(0f, 1f, 0f, 1f), reported: false);
        Panel("boss bar", "bossbar", Color.red, reported: false);
        // The final panel is kept out of Panels and starts fully transparent; Host.Status lists it
        // only once its alpha rises above 0.
        Image finalpanel = Panel("final panel", null, new Color(0f, 0f, 0f, 0f), reported: false);
        Image damagepanel = Panel("damage panel", null, new Color(1f, 0f, 0f, 0.3f));
        Image tutorial = Panel("tutorial", null, Color.white, false);
        Image shootbutton = Panel("shoot button", null, Color.white, reported: false);
        Image dodgebutton = Panel("dodge button", null, Color.white, reported: false);
        Image deathpanel = Panel("final death panel", null, Color.white);
        // The winner panel starts hidden. The score panel under it is active yet not in the
        // hierarchy, and the two restart panels it carries are reported, so they reach the status
        // line only when the winner panel is shown.
        Image winnerpanel = Panel("final winner panel", null, Color.white, false);
        Image scorepanel = Panel("final score panel", null, Color.white, true, winnerpanel.transform, false);
        finalscorepanelscript score = scorepanel.gameObject.AddComponent<finalscorepanelscript>();
        score.PCrestart = Panel("PC restart", null, Color.white, true, scorepanel.transform).gameObject;
        score.Mobilerestart = Panel("mobile restart", null, Color.white, true, scorepanel.transform).gameObject;
        // The text sits under the winner panel, so Host.Status appends it only while that panel is
        // active.
        GameObject taken = Make("time taken", null, Vector3.zero, winnerpanel.transform);
        TimeTaken = taken.AddComponent<Text>();
        taken.AddComponent<timetakenscript>();

        // The player starts at z = -30 and the boss body at the origin, both at height 1.
        GameObject hero = Make("Player", "Player", new Vector3(0f, 1f, -30f), null, player);
        Ball(hero, 1f, true);
        hero.AddComponent<SpriteRenderer>();
        Animator heroclips = hero.AddComponent<Animator>();
        heroclips.AddClip("shoot", (0f, "startshoot"), (0.1f, "arrowshot"));
        // Each dash clip calls its own method at once and enddash 0.3 s later; shoot calls
        // startshoot, then arrowshot 0.1 s after it.
        foreach (string dash in new[] { "dashright", "dashleft", "dashforward", "dashback" }) heroclips.AddClip(dash, (0f, dash), (0.3f, "enddash"));
        heroclips.AddClip("warriorsmashed", (0f, "recoverfromsmashstart"), (0.5f, "recoverfromsmashend"));
        heroclips.AddClip("dead", (1f, "gameoverloss"));
        playerscript ps = hero.AddComponent<playerscript>();
        ps.arrow = arrow;
        ps.arrowspawnpoint = Make("arrow spawn point", null, new Vector3(0f, 2f, 1.5f), hero.transform).transform;
        Make("smash position", "smashpos", new Vector3(0f, 0f, 2.49f), hero.transform);
        ps.finalpanel = finalpanel.gameObject;
        ps.damagepanel = damagepanel.gameObject;
        ps.finalwinnerpanel = winnerpanel.gameObject;
        ps.tutorial = tutorial.gameObject;
        // The same sprite goes to the field and to the button's image, so on Android the first
        // status line reads buttons=shoot unpressed,dodge unpressed.
        ps.shootunpressed = shootbutton.sprite = Blank("shoot unpressed");
        ps.shootpressed = Blank("shoot pressed");
        ps.dodgeunpressed = dodgebutton.sprite = Blank("dodge unpressed");
        ps.dodgepressed = Blank("dodge pressed");
        ps.shootbutton = shootbutton.gameObject;
        ps.dodgebutton = dodgebutton.gameObject;

        GameObject body = Make("Boss body", "enemy", new Vector3(0f, 1f, 0f), null, boss);
        Ball(body, 8f);
        body.AddComponent<SpriteRenderer>();
        GameObject indicator = Make("player position indicator", "playerposidentifier", Vector3.zero, body.transform);
        // The body carries bodyscript, bossscript and enemyscript together; bodyscript and
        // bossscript both receive the fist roots below.
        bodyscript bs = body.AddComponent<bodyscript>();
        bossscript brain = body.AddComponent<bossscript>();
        brain.playerposindicator = indicator.transform;
        body.AddComponent<enemyscript>();

        // Fist returns the root, here at x = -12, and hands back through out the child hand on the
        // attack layer, which holds the Animator; that is why the smash clip goes on the hand.
        GameObject right = Fist("right", -12f, attacks, out GameObject righthand);
        righthand.GetComponent<Animator>().AddClip("smash", (0.4f, "startsmash"), (0.42f, "smashed"), (0.8f, "endsmash"));
        righthand.AddComponent<rightfistfunctions>();
        rightfistscript rs = right.AddComponent<rightfistscript>();
        rs.hand = righthand;
        rs.smashhand = Blank("smash hand");
        rs.shoothand = Blank("shoot hand");
        rs.projectile = projectile;
        rs.origpos = Station("right origpos", -12f, 1f, -4f);
        rs.shoothandpos = Station("right shoothandpos", -16f, 1f, -8f);
        rs.shoothandpos1 = Station("right shoothandpos1", -10f, 1f, -12f);
        rs.projspawnpos = Make("right projspawnpos", null, new Vector3(0f, 0f, 2f), right.transform).transform;

        GameObject left = Fist("left", 12f, attacks, out GameObject lefthand);
        // The left smash adds startcharge and endcharge, both at the same 0.4 s as startsmash.
        lefthand.GetComponent<Animator>().AddClip("smash", (0.4f, "startcharge"), (0.4f, "endcharge"), (0.4f, "startsmash"), (0.42f, "smashed"), (0.8f, "endsmash"));
        lefthand.AddComponent<leftfistfunctionsscript>();
        leftfistscript ls = left.AddComponent<leftfistscript>();
        ls.hand = lefthand;
        ls.smashhand = rs.smashhand;
        ls.shoothand = rs.shoothand;
        ls.projectile = projectile;
        ls.origpos = Station("left origpos", 12f, 1f, -4f);
        ls.shoothandpos = Station("left shoothandpos", 16f, 1f, -8f);
        ls.shoothandpos1 = Station("left shoothandpos1", 10f, 1f, -12f);
        ls.projspawnpos = Make("left projspawnpos", null, new Vector3(0f, 0f, 2f), left.transform).transform;
        bs.righthand = brain.righthand = right;
        bs.lefthand = brain.lefthand = left;

        // The head sits at the holder's local zero, (0, 12, 0) in the world, which is the same
        // point as the headpos station.
        GameObject holder = Make("Head holder", null, new Vector3(0f, 12f, 0f));
        GameObject face = Make("Head", "head", Vector3.zero, holder.transform, head);
        Ball(face, 3f);
        face.AddComponent<SpriteRenderer>();
        Animator faceclips = face.AddComponent<Animator>();
        faceclips.AddClip("shoot", (0.3f, "launchheadproj"), (0.6f, "resetactionsofhead"));
        faceclips.AddClip("dead", (0f, "death"), (0.5f, "activatepanel"));
        headscript hs = face.AddComponent<headscript>();
        hs.finaldeathpanel = deathpanel.gameObject;
        hs.headproj = faceprojectile;
        hs.giantwitheyesopen = Blank("giant with eyes open");
        hs.headiwitheyesopen = Blank("head with eyes open");
        GameObject shadow = Make("Boss shadow", null, Vector3.zero);
        shadow.AddComponent<SpriteRenderer>();
        shadow.AddComponent<monsterheadshadowscript>().monsterhead = face.transform;
        finalphasescript fp = holder.AddComponent<finalphasescript>();
        fp.headpos = Station("headpos", 0f, 12f, 0f);
        fp.finalphasepos = Station("finalphasepos", 0f, 1f, 0f);
        // Both spawn points move with the holder, 4 units to either side on x: (-4, 12, 0) and (4,
        // 12, 0) at the start.
        fp.spawnpos = Make("spawnpos", null, new Vector3(-4f, 0f, 0f), holder.transform).transform;
        fp.spawnpos1 = Make("spawnpos1", null, new Vector3(4f, 0f, 0f), holder.transform).transform;
        fp.projectile = projectile;
        fp.bossshadow = shadow;
        fp.head = face;
        fp.handproj = handprojectile;
        foreach (float x in new[] { -40f, 40f }) Make("background giant", "backgroundgiant", new Vector3(x, 10f, 60f)).AddComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Each projectile is a moving ball of radius 0.5 on the given layer, with speed 40, timealive
    /// 1 and an explosionpos child 0.5 along its forward axis.
    /// </summary>
    static GameObject Projectile(string name, string tag, GameObject explosion, int layer)
    {
        GameObject go = Make(name, tag, Vector3.zero, null, layer);
        Ball(go, 0.5f, true);
        projectilescript p = go.AddComponent<projectilescript>();
        p.speed = 40f;
        p.timealive = 1f;
        p.explosion = explosion;
        p.explosionpos = Make("explosionpos", null, new Vector3(0f, 0f, 0.5f), go.transform).transform;
        return go;
    }

    /// <summary>
    /// The root is tagged side + "fist" (rightfist, leftfist) and stands at (x, 1, -4), the same
    /// point as that side's origpos station. The hand child is tagged fist, and a half-transparent
    /// black shadow child sits 1 unit below.
    /// </summary>
    static GameObject Fist(string side, float x, int layer, out GameObject hand)
    {
        GameObject fist = Make(side + " fist", side + "fist", new Vector3(x, 1f, -4f));
        hand = Make("monster " + side + " fist", "fist", Vector3.zero, fist.transform, layer);
        Ball(hand, 1.5f);
        hand.AddComponent<SpriteRenderer>();
        hand.AddComponent<Animator>();
        Make(side + " shadow", side + "shadow", new Vector3(0f, -1f, 0f), fist.transform).AddComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0.5f);
        return fist;
    }
}
