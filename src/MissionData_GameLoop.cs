/*
 * Serializable snapshot of game-loop progress: last accuracy, word and round streaks, current
 * round and the names of completed achievements. The default constructor starts at round 1 with an
 * empty list. The other constructor stores the caller's list reference itself, so later changes to
 * that list show up here.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MissionData_GameLoop
{ 
    public float PrevAccuracy;
    public int WordStreak;
    public int RoundStreak;
    public int RoundNumber;

    public  List<string> AchCompleted;

    public MissionData_GameLoop()
    {
        PrevAccuracy = 0;
        WordStreak = 0;
        RoundStreak = 0;
        RoundNumber = 1;
        AchCompleted = new List<string>();
    }

    public MissionData_GameLoop(float prevAccuracy, int wordStreak, int roundStreak, int roundNumber, List<string> achCompleted)
    {
        PrevAccuracy = prevAccuracy;
        WordStreak = wordStreak;
        RoundStreak = roundStreak;
        RoundNumber = roundNumber;
        AchCompleted = achCompleted;
    }
}
