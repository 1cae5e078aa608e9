using UnityEngine;

public class SoulPointsManager : MonoBehaviour {

  public static SoulPointsManager Instance;

  [Header ( "Level Multipliers" )]
  public float spMultLvl1;
  public float spMultLvl2;
  public float spMultLvl3;
  public float spMultLvl4;
  public float spMultLvl5;
  public float spMultLvl6;
  public float spMultLvl7;
  public float spMultLvl8;

  [Header ( "Arcade Multiplier" )]
  public float spMultArcade;

  // Use this for initialization
  void Awake () {
    Instance = this;
  }

  // Update is called once per frame
  void Update () {

  }

  /// <summary>
  /// Story levels without a match, and any other mode, use a multiplier of 1.
  /// </summary>
  public float spLvlMult () {
    if ( WarcherGame.currentMode == WarcherGame.STORY_MODE ) {
      if ( WarcherGame.currentLevel == WarcherGame.LEVEL_1 ) return spMultLvl1;
      if ( WarcherGame.currentLevel == WarcherGame.LEVEL_2 ) return spMultLvl2;
      if ( WarcherGame.currentLevel == WarcherGame.LEVEL_3 ) return spMultLvl3;
      if ( WarcherGame.currentLevel == WarcherGame.LEVEL_4 ) return spMultLvl4;
      if ( WarcherGame.currentLevel == WarcherGame.LEVEL_5 ) return spMultLvl5;
      if ( WarcherGame.currentLevel == WarcherGame.LEVEL_6 ) return spMultLvl6;
      if ( WarcherGame.currentLevel == WarcherGame.LEVEL_7 ) return spMultLvl7;
      if ( WarcherGame.currentLevel == WarcherGame.LEVEL_8 ) return spMultLvl8;
    } else if ( WarcherGame.currentMode == WarcherGame.ARCADE_MODE ) {
      return spMultArcade;
    }
    return 1f;
  }

  //Retorna a quantidade final de SP que o jogador ganhou.
  public int calculateSoulPoints () {
    //Calcula o fator ponderado da pontuaçao do jogador(as somas dos valores se baseia no score original).
    float scorePonderado = ( ( (float)ScoreManager.Score * 0.1f ) + ( (float)SoulStrike.ssUsedTotal * 2f ) + (float)EnemyCreator.enCrt.getEnemiesStopped () + (float)SoulCatcherManager.Instance.getSoulCatched () ) * 0.45f;
    //Calcula o valor final.
    int finalValue = Mathf.RoundToInt ( scorePonderado * spLvlMult () * 1.5f );
    // The second rounding gives 80*0.55 = 44.
    finalValue = Mathf.RoundToInt ( finalValue * 0.55f );
    //Caso o usuario tenha assistido o video de bonus do DOUBLE(antes de ter avançado de nivel)
    if ( WarcherGame.isDoubleSpActive ) {
      finalValue *= 2;
      // Clearing the flag means the double applies to only one calculation.
      WarcherGame.isDoubleSpActive = false;
    }
    //Caso seja maior que o limite retorna o valor do limite.
    if ( finalValue > WarcherGame.MAX_SOUL_POINT ) {
      return WarcherGame.MAX_SOUL_POINT;
    }
    //Senão retorna o valor final.
    return finalValue;
  }
}
