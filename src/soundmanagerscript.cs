/*
 * A static sound player. Start caches this object's AudioSource and loads eight clips from
 * Resources. Any script can then call playsound with a key, and the matching clip plays as a
 * one-shot on that shared source, so overlapping sounds don't cut each other off. The fields are
 * static, so the last manager to run Start is the one used, and playsound must not be called
 * before that Start has run.
 */
using UnityEngine;

public class soundmanagerscript : MonoBehaviour
{
    static AudioSource source;
    static AudioClip arrowshoot;
    static AudioClip bossproj;
    static AudioClip handsmash;
    static AudioClip playerhit;
    static AudioClip bossfaceproj;
    static AudioClip bodypart;
    static AudioClip finalwin;
    static AudioClip giantsawake;
    /// <summary>
    /// Each clip name is the file name under a Resources folder, and some differ from the playsound
    /// key.
    /// </summary>
    void Start()
    {
        source = GetComponent<AudioSource>();

        arrowshoot = Resources.Load<AudioClip>("arrow");
        bossproj = Resources.Load<AudioClip>("enemyproj");
        handsmash = Resources.Load<AudioClip>("handsmash");
        playerhit = Resources.Load<AudioClip>("playerhurt");
        bossfaceproj = Resources.Load<AudioClip>("bossfaceproj");
        bodypart = Resources.Load<AudioClip>("bodypartexplosion");
        finalwin = Resources.Load<AudioClip>("finalwin");
        giantsawake = Resources.Load<AudioClip>("giantsawake");


    }

    public static void playsound(string name)
    {
        // Keys don't always match the loaded names: "arrowsound" plays the "arrow" clip,
        // "bossproj" plays "enemyproj", and "playerhit" plays "playerhurt". An unknown key falls
        // through the switch and plays nothing.
        switch(name)
        { 
            case "arrowsound":
                source.PlayOneShot(arrowshoot);
                break;
            case "bossproj":
                source.PlayOneShot(bossproj);
                break;
            case "handsmash":
                source.PlayOneShot(handsmash);
                break;
            case "playerhit":
                source.PlayOneShot(playerhit);
                break;
            case "bossfaceproj":
                source.PlayOneShot(bossfaceproj);
                break;
            case "bodypartexplosion":
                source.PlayOneShot(bodypart);
                break;
            case "finalwin":
                source.PlayOneShot(finalwin);
                break;
            case "giantsawake":
                source.PlayOneShot(giantsawake);
                break;
        }

    }
}
