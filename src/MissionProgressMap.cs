/*
 * Shows mission progress on a row of level dots. SetMissionData walks every entry in levelPoints:
 * dots before currentLevel get the finished sprite, the current dot and later dots get the
 * unfinished sprite, and dots at or past totalLevels are hidden. The current and saved markers are
 * moved under their dots. Each dot's first original child is re-enabled, and on the last visible
 * dot it is hidden again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionProgressMap : MonoBehaviour
{
    public Sprite unfinishedLevel;
    public Sprite finishedLevel;

    public Image[] levelPoints;

    public Image currentLevelMarker;
    public Image savedLevelMarker;


    void OnEnable()
    {
        savedLevelMarker.gameObject.SetActive(true);
        currentLevelMarker.gameObject.SetActive(true);
    }

    public void SetMissionData(int totalLevels, int currentLevel, int savedLevel)
    {
        for (int i = 0; i < levelPoints.Length; i++)
        {
            Image curLvl = levelPoints[i];
            curLvl.gameObject.SetActive(true);
            if (curLvl.transform.childCount > 0)
                curLvl.transform.GetChild(0).gameObject.SetActive(true);

            if(i == savedLevel)
            {
                // The saved marker becomes child 0 of its dot, which shifts that dot's original
                // first child to index 1.
                savedLevelMarker.transform.SetParent(curLvl.transform, false);
                savedLevelMarker.transform.SetAsFirstSibling();
            }

            if(i < currentLevel)
            {
                curLvl.sprite = finishedLevel;
            }
            else
                if (i == currentLevel)
            {
                curLvl.sprite = unfinishedLevel;
                currentLevelMarker.transform.SetParent(curLvl.transform, false);
            }

            if(i >= totalLevels)
            {
                curLvl.gameObject.SetActive(false);
            }
            else
            {
                // This index accounts for the saved marker taking slot 0. With totalLevels 4 and
                // savedLevel 3, dot 3 hides child 1; with savedLevel 1, it hides child 0.
                if (i == totalLevels - 1 && curLvl.transform.childCount > (i == savedLevel ? 1 : 0))
                    curLvl.transform.GetChild(i == savedLevel ? 1 : 0).gameObject.SetActive(false);
                if (i > currentLevel)
                    curLvl.sprite = unfinishedLevel;
            }
        }
    }
}
