/*
 * Shows the first CurrLevel objects of YY_Levels and hides the rest.
 */
using UnityEngine;

public class LevelContainer : MonoBehaviour
{
    [SerializeField]
    LevelManager levelManager;

    [SerializeField]
    private GameObject[] YY_Levels;

    public void UpdateLevelContainer()
    {
        if(levelManager.CurrLevel == 0)
        {
            for (int i = 0; i < YY_Levels.Length; i++)
            {
                YY_Levels[i].SetActive(false);
            }
        }
        else
        {
            int numLevel = levelManager.CurrLevel;

            // Clamps to the array length. For example, CurrLevel 7 with 5 entries shows all 5, and
            // CurrLevel 3 shows indices 0 to 2 and hides 3 and 4.
            if (numLevel > YY_Levels.Length)
            {
                numLevel = YY_Levels.Length;
            }

            for (int a = 0; a < YY_Levels.Length; a++)
            {
                if (a >= numLevel)
                {
                    YY_Levels[a].SetActive(false);
                }

                else
                {
                    YY_Levels[a].SetActive(true);
                }
            }
        }
    }
}
