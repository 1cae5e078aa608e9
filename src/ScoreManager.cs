/*
 * Keeps a running static Score, capped at scoreLimit, and writes it into a text label. Start
 * localizes the caption and calls increaseScore(0) so the current total shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

  public static ScoreManager Instance = null;

  public Text scoreLabel;

  public Text text;

  public static int Score;

  public int scoreLimit;

  private string fillScore = string.Empty;

  // Use this for initialization
  void Awake () {
    Instance = this;
    fillScore = Utils.fillZerosLabel ( Score, 7 );
  }

  public void Start () {
    scoreLabel.text = LocalizationIngame.Instance.getScoreStr ();
    increaseScore ( 0 );
  }
  //Aumenta o pontos(score)
  public void increaseScore ( int _amount ) {
    // Only the top is clamped, so a negative amount can lower Score below zero.
    Score += _amount;
    if ( Score >= scoreLimit ) {
      Score = scoreLimit;
    }
    fillScore = Utils.fillZerosLabel ( Score, 7 );
    text.text = fillScore + Score;
  }

  // Update is called once per frame
  void Update () {

  }
}
