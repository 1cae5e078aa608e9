/*
 * Rewrites a UI Text every frame with the localized game-mode name, then " 0" and either the
 * current level or, in arcade mode, the enemy wave count.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageLabel : MonoBehaviour {

    public static StageLabel stageL;

    private Text text;

    void Awake()
    {
        stageL = this;
    }

    void Update()
    {
        text = GetComponent<Text>();

        if (WarcherGame.currentMode == WarcherGame.STORY_MODE || WarcherGame.currentMode == WarcherGame.BALLOONS_MODE)
        {
            text.text = LocalizationIngame.Instance.getGameModeStr() + " 0" + WarcherGame.currentLevel;
        }
        else if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE)
        {
            text.text = LocalizationIngame.Instance.getGameModeStr() + " 0" + EnemyCreator.enCrt.getWaveCount();
        }
        else if (WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE)
        {
            text.text = LocalizationIngame.Instance.getGameModeStr() + " 0" + WarcherGame.currentLevel;
        }
    }

    public void updateWaveNumber()
    {
        // text is assigned only in Update, so this needs at least one Update to have run; before
        // that text is still null.
        text.text = LocalizationIngame.Instance.getGameModeStr() + " 0" + EnemyCreator.enCrt.getWaveCount();
    }
}
