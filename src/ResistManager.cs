/*
 * Shows the tower's resistance as 15 toggles and tracks it in the static res, which runs from 0 to
 * 15. Start gathers the toggles into blockList and clears them, and getReady then lights them on a
 * timer before starting LifeManager. damageTower and healTower move res by one, switch its toggle
 * and choose the tower's damage sprite from the new value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResistManager : MonoBehaviour {

  public static ResistManager Instance;

  public Slider ResistBar;

  /// <summary>
  /// This is static, so it is shared across scenes until Start sets it back to 15. The lit blocks
  /// are the blockList entries at indexes 0 to res-1.
  /// </summary>
  public static int res = 15;

  public Toggle TLifeToggle1;

  public Toggle TLifeToggle2;

  public Toggle TLifeToggle3;

  public Toggle TLifeToggle4;

  public Toggle TLifeToggle5;

  public Toggle TLifeToggle6;

  public Toggle TLifeToggle7;

  public Toggle TLifeToggle8;

  public Toggle TLifeToggle9;

  public Toggle TLifeToggle10;

  public Toggle TLifeToggle11;

  public Toggle TLifeToggle12;

  public Toggle TLifeToggle13;

  public Toggle TLifeToggle14;

  public Toggle TLifeToggle15;

  public List<Toggle> blockList;

  int lifesOn;

  Hero hero;

  public bool isFlawlessTower = true;

  public void getReady () {
    InvokeRepeating ( "fillLife", 0f, 0.15f );
  }

  public void fillLife () {
    // On the fifteenth call lifesOn is 14, so the timer stops and LifeManager starts. The block
    // below still lights index 14, which leaves all 15 on.
    if ( lifesOn >= 14 ) {
      CancelInvoke ( "fillLife" );
      LifeManager.lifeMngr.getReady ();
    }
    if ( lifesOn < 15 ) {
      SoundEffects.Instance.playBossLifeFill ();
      blockList[ lifesOn ].GetComponent<Toggle> ().isOn = true;
      lifesOn++;
    }
  }

  public void turnOffLife () {

    for ( int i = 0 ; i < 15 ; i++ ) {
      blockList[ i ].GetComponent<Toggle> ().isOn = false;
    }
  }

  public void turnOnLife () {
    for ( int i = 0 ; i < res ; i++ ) {
      blockList[ i ].GetComponent<Toggle> ().isOn = true;
    }
  }

  // Use this for initialization
  void Awake () {
    Instance = this;
  }
  void Start () {
    GameObject g = GameObject.FindWithTag ( "Hero" );
    hero = g.GetComponent<Hero> ();
    res = 15;
    blockList = new List<Toggle> ();
    createList ();
    turnOffLife ();
  }

  public void createList () {
    blockList.Add ( TLifeToggle1 );
    blockList.Add ( TLifeToggle2 );
    blockList.Add ( TLifeToggle3 );
    blockList.Add ( TLifeToggle4 );
    blockList.Add ( TLifeToggle5 );
    blockList.Add ( TLifeToggle6 );
    blockList.Add ( TLifeToggle7 );
    blockList.Add ( TLifeToggle8 );
    blockList.Add ( TLifeToggle9 );
    blockList.Add ( TLifeToggle10 );
    blockList.Add ( TLifeToggle11 );
    blockList.Add ( TLifeToggle12 );
    blockList.Add ( TLifeToggle13 );
    blockList.Add ( TLifeToggle14 );
    blockList.Add ( TLifeToggle15 );
  }

  public void decreaseLife ( int _lifeNumber ) {
    if ( TestConfigLoader.testConf.heroImmortal ) return;
    if ( res <= 0 ) return;
    res--;
    // The caller passes res before the decrement, so with res at 15 the block at index 14, the
    // highest lit one, goes off.
    blockList[ _lifeNumber - 1 ].GetComponent<Toggle> ().isOn = false;
  }

  public void increceLife () {
    if ( res >= 15 ) return;
    res++;
    turnOnLife ();
  }

  // Update is called once per frame
  void Update () {

  }

  public void damageTower ( int _damege ) {
    if ( Coronya.Instance.isPresentingBoss ) return;
    if ( !WarcherGame.reviveAdvertisementUsed && hero.isDead ) return;
    decreaseLife ( res );
    // This flag is set even when decreaseLife returned early for immortality or zero resistance.
    isFlawlessTower = false;

    // Integer division gives the thresholds 4, 8 and 12. Because res moves by one per hit, each
    // stage is reached in order, and other values such as 13 keep the current sprite.
    if ( res <= 0 ) {
      Tower.tower.setSpriteDmg ( 5 );
    } else if ( res == ( 16 / 4 ) ) {
      Tower.tower.setSpriteDmg ( 4 );
    } else if ( res == ( 16 / 2 ) ) {
      Tower.tower.setSpriteDmg ( 3 );
    } else if ( res == ( 16 / 4 * 3 ) ) {
      Tower.tower.setSpriteDmg ( 2 );
    } else if ( res == 14 ) {
      Tower.tower.setSpriteDmg ( 1 );
    }
  }

  public void healTower () {
    increceLife ();
    if ( res <= 0 ) {
      Tower.tower.setSpriteDmg ( 5 );
    } else if ( res == ( 16 / 4 ) ) {
      Tower.tower.setSpriteDmg ( 4 );
    } else if ( res == ( 16 / 2 ) ) {
      Tower.tower.setSpriteDmg ( 3 );
    } else if ( res == ( 16 / 4 * 3 ) ) {
      Tower.tower.setSpriteDmg ( 2 );
    } else if ( res == 14 ) {
      Tower.tower.setSpriteDmg ( 1 );
    }
  }

}
