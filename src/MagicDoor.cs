/*
 * A door that plays Coronya's magic sound when it starts. Its public methods act on one of three
 * targets, chosen by two flags. With both flags false it summons, hides and sends Coronya's hero
 * to the next level. With a flag set, teleportHero hides the Otylea boss or the intro heroes
 * instead.
 */
using UnityEngine;

public class MagicDoor : MonoBehaviour
{
    /// <summary>
    /// With both flags true, teleportHero takes the Otylea branch, and summonHero and coronyaExit
    /// do nothing.
    /// </summary>
    public bool isOtyleaDoor;
    public bool isIntroDoor;

    // Use this for initialization
    void Start()
    {
        SoundEffects.Instance.playCoronyaMagic();
    }

    /// <summary>
    /// Only a plain door, with neither flag set, summons the hero and plays the door sound.
    /// </summary>
    public void summonHero()
    {
        if (!isOtyleaDoor && !isIntroDoor)
        {
            Coronya.Instance.summonHero();
            SoundEffects.Instance.playCoronyaDoor();
        }
    }    

    public void teleportHero()
    {
        if (isOtyleaDoor)
        {
            BossOtylea.Instance.hide();
        } else if (isIntroDoor)
        {
            IntroManager.Instance.hideHeroes();
        } else
        {
            SoundEffects.Instance.playCoronyaDoor();
            Coronya.Instance.hideHero();
        }
    }

    public void coronyaExit()
    {
        if (!isOtyleaDoor && !isIntroDoor)
        {
            Coronya.Instance.goToNextLevelExit();
        }
    }

}
