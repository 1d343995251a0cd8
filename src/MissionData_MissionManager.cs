/*
 * Serializable set of integer counters for mission tracking: round outcomes, attacks survived,
 * ninjas defeated, brags, and visits to the credits and leaderboard. The default constructor
 * zeroes every counter. The second constructor sets each counter from a positional argument.
 */
using UnityEngine;

[System.Serializable]
public class MissionData_MissionManager
{
    public int RoundsWon;
    public int RoundsLost;
    public int RoundsGivenUp;
    public int AttacksSurvived;
    public int DefeatedNinjas;
    public int Brags;
    public int CreditsNav;
    public int LeaderboardNav;

    public MissionData_MissionManager()
    {
        RoundsWon = 0;
        RoundsLost = 0;
        RoundsGivenUp = 0;
        AttacksSurvived = 0;
        DefeatedNinjas = 0;
        Brags = 0;
        CreditsNav = 0;
        LeaderboardNav = 0;
    }

    /// <summary>
    /// All eight arguments are ints in field order, so swapping two of them still compiles and
    /// silently stores the counts in the wrong fields.
    /// </summary>
    public MissionData_MissionManager(int roundsWon, int roundsLost, int roundsGivenUp, int attacksSurvived, int defeatedNinjas, int brags, int creditsNav, int leaderboardNav)
    {
        RoundsWon = roundsWon;
        RoundsLost = roundsLost;
        RoundsGivenUp = roundsGivenUp;
        AttacksSurvived = attacksSurvived;
        DefeatedNinjas = defeatedNinjas;
        Brags = brags;
        CreditsNav = creditsNav;
        LeaderboardNav = leaderboardNav;
    }
}
