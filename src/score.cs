/*
 * Holds score and level progress in static fields so they outlast scene loads. reset sets the
 * target to 46, resetScore sets it to 90.
 */
using UnityEngine;

public class score : MonoBehaviour
{
   public static int level = 1;
    public static int scores;
    public static int levelScore = 90;

    public static void incScore()

    {
        scores++;
    }

    public static void resetScore()
    {
        scores = 0;
        level = 1;
        levelScore = 90;
    }

    public void reset()

    {

        scores = 0;
        level = 1;
        levelScore = 46;
    }
}
