/*
 * Right fist smash callbacks, called by name from outside this class. startsmash marks the fist as
 * smashing, stops it following and tints its shadow red. smashed clears smashing at impact, shakes
 * the camera and plays the smash sound. endsmash resumes following and restores the shadow colour.
 * While smashing is set, a fist collision hurts the player.
 */
using UnityEngine;

public class rightfistfunctions : MonoBehaviour
{
    private Color origcolour;
    private Color smashingcolour;
    private GameObject shadow;

    // Start is called before the first frame update
    void Start()
    {
        shadow = GameObject.FindGameObjectWithTag("rightshadow");
        // The shadow's starting colour, which endsmash restores.
        origcolour = shadow.GetComponent<SpriteRenderer>().color;
        smashingcolour = Color.red;


    }

    // Update is called once per frame
    void Update()
    {

    }

    void startsmash()
    {
        GameObject.FindGameObjectWithTag("rightfist").GetComponent<rightfistscript>().smashing = true;
        GameObject.FindGameObjectWithTag("rightfist").GetComponent<rightfistscript>().smashedatleastonce = false;
        rightfistscript.rightfollowplayer = false;
        shadow.GetComponent<SpriteRenderer>().color = smashingcolour;
    }
    void endsmash()
    {
        rightfistscript.rightfollowplayer = true;
        GameObject.FindGameObjectWithTag("rightfist").GetComponent<rightfistscript>().smashedatleastonce = false;
        shadow.GetComponent<SpriteRenderer>().color = origcolour;
    }

    void smashed()
    {
        GameObject.FindGameObjectWithTag("rightfist").GetComponent<rightfistscript>().smashing = false;
        GameObject.FindGameObjectWithTag("rightfist").GetComponent<rightfistscript>().smashedatleastonce = true;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<camerascript>().camerashake();
        soundmanagerscript.playsound("handsmash");
    }
}
