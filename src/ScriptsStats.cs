/*
 * Keeps global, static player statistics and turns them into strings and back. Word stats live in
 * a dictionary and theme counts in an array with one slot per WordManager.eCategories name;
 * WordsBlob and ThemesBlob convert each to text and parse it back. Each int counter's setter
 * writes only when the value changes, logs the new value and raises ShouldSendInfo, and UseTheme
 * raises that flag too. Nothing here clears ShouldSendInfo. Clear resets everything through the
 * setters, so it raises the flag only if some counter was not already zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class WordStat
{
    public int Uses { get; set; }
    public int Wins { get; set; }
    public int Loss { get; set; }
}

public class OpponentStat
{
    public int Wins { get; set; }
    public int Loss { get; set; }
}

public static class Stats
{
    public const float SendDelay = 2.0f;

    #region Words

    static Dictionary<string, WordStat> _wordStats = new Dictionary<string, WordStat>();

    #endregion

    #region Themes

    /// <summary>
    /// The array is sized by the number of eCategories names and indexed by each category's int
    /// value.
    /// </summary>
    static int[] _themeFrequencies = new int[Enum.GetNames(typeof(WordManager.eCategories)).Length];

    #endregion

    #region Send Delay

    private static float _sendTimer = 0;
    public static float SendTimer
    {
        get { return _sendTimer; }
        set { _sendTimer = value; }
    }

    #endregion

    #region Send data to server

    public static bool ShouldSendInfo { get; set; }

    #endregion

    #region Attribute Getters/Setters

    /// <summary>
    /// The getter returns the counts joined by commas in index order, such as "0,3,1". The setter
    /// zeroes every slot on null or empty input. Otherwise it parses each field in order, fills
    /// missing trailing slots with 0 and ignores extra fields, so "2,5" on a three-slot array gives
    /// 2, 5, 0. A non-numeric field makes int.Parse throw.
    /// </summary>
    public static string ThemesBlob
    {
        get { return string.Join(",", _themeFrequencies.Select(x => x.ToString()).ToArray()); }
        set 
        {
            if (string.IsNullOrEmpty(value))
            {
                for (int i = 0; i < _themeFrequencies.Length; ++i)
                {
                    _themeFrequencies[i] = 0;
                }
                return;
            }
            
            string[] themesData = value.Split(',');
            for (int i = 0; i < _themeFrequencies.Length; ++i)
            {
                _themeFrequencies[i] = i < themesData.Length ? int.Parse(themesData[i]) : 0;
            }
        }
    }

    /// <summary>
    /// Returns the name of the category with the highest count. On a tie the lowest index wins,
    /// because IndexOf finds the first match. Returns empty when every count is 0.
    /// </summary>
    public static string FavouriteTheme
    {
        get
        {
            int max = _themeFrequencies.Max();
            if (max > 0)
            {
                int index = Array.IndexOf(_themeFrequencies, max);
                return WordManager.CategoryToString((WordManager.eCategories)index);
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// The format is entries joined by "|", each written as "word:uses:wins:loss", for example
    /// "fire:3:2:1|ice:1:0:1". Dictionary enumeration order is not guaranteed, so the entry order
    /// may vary. The setter always clears the dictionary first; if a word repeats, its last entry
    /// wins.
    /// </summary>
    public static string WordsBlob
    {
		get
		{
			if (_wordStats.Count > 0)
			{
				return string.Join("|", _wordStats.Select(x => new StringBuilder(x.Key).Append(":").Append(x.Value.Uses).Append(":").Append(x.Value.Wins).Append(":").Append(x.Value.Loss).ToString()).ToArray());
			}
			
			return string.Empty;
		}
        set
        {
            _wordStats.Clear();
            if (!string.IsNullOrEmpty(value))
            {
                //words:uses:wins:loss
                string[] wordsData = value.Split('|');
                foreach (string dataSeg in wordsData)
                {
                    string[] wordData = dataSeg.Split(':');
                    _wordStats[wordData[0]] = new WordStat { Uses = int.Parse(wordData[1]), Wins = int.Parse(wordData[2]), Loss = int.Parse(wordData[3]) };
                }
            }
        }
    }

    /// <summary>
    /// Every counter below follows the same pattern: assigning the value it already holds does
    /// nothing, while a new value is stored, logged and raises ShouldSendInfo.
    /// </summary>
    public static int _totalNinjaAttacks;
    public static int TotalNinjaAttacks
    {
        get { return _totalNinjaAttacks; }
        set
        {
            if (_totalNinjaAttacks != value)
            {
                _totalNinjaAttacks = value;
                Debug.Log("Setting Stats.TotalNinjaAttacks = " + _totalNinjaAttacks);
                ShouldSendInfo = true;
            }
        }
    }

    public static int _ninjaAttacksSurvived;
    public static int NinjaAttacksSurvived
    {
        get { return _ninjaAttacksSurvived; }
        set
        {
            if (_ninjaAttacksSurvived != value)
            {
                _ninjaAttacksSurvived = value;
                Debug.Log("Setting Stats.NinjaAttacksSurvived = " + _ninjaAttacksSurvived);
                ShouldSendInfo = true;
            }
        }
    }

    public static int _ninjasFlawless;
    public static int NinjasFlawless
    {
        get { return _ninjasFlawless; }
        set
        {
            if (_ninjasFlawless != value)
            {
                _ninjasFlawless = value;
                Debug.Log("Setting Stats.NinjasFlawless = " + _ninjasFlawless);
                ShouldSendInfo = true;
            }
        }
    }

    public static int _ninjasFinished;
    public static int NinjasFinished
    {
        get { return _ninjasFinished; }
        set
        {
            if (_ninjasFinished != value)
            {
                _ninjasFinished = value;
                Debug.Log("Setting Stats.NinjasFinished = " + _ninjasFinished);
                ShouldSendInfo = true;
            }
        }
    }

    public static int _ninjasLettersTyped;
    public static int NinjasLettersTyped
    {
        get { return _ninjasLettersTyped; }
        set
        {
            if (_ninjasLettersTyped != value)
            {
                _ninjasLettersTyped = value;
                Debug.Log("Setting Stats.NinjasFinished = " + _ninjasLettersTyped);
                ShouldSendInfo = true;
            }
        }
    }

    public static int _ninjasLettersCorrect;
    public static int NinjasLettersCorrect
    {
        get { return _ninjasLettersCorrect; }
        set
        {
            if (_ninjasLettersCorrect != value)
            {
                _ninjasLettersCorrect = value;
                Debug.Log("Setting Stats.NinjasFinished = " + _ninjasLettersCorrect);
                ShouldSendInfo = true;
            }
        }
    }
    
    /// <summary>
    /// Gives correct letters over typed letters as a fraction, so 45 correct out of 60 typed gives
    /// 0.75, and returns 0 when nothing has been typed.
    /// </summary>
    public static float AccuracyRate
    {
        get { return NinjasLettersTyped == 0 ? 0f : (float)NinjasLettersCorrect / (float)NinjasLettersTyped; }
    }
    
    public static int _totalNinjasDefeated;
    public static int TotalNinjasDefeated
    {
        get { return _totalNinjasDefeated; }
        set
        {
            if (_totalNinjasDefeated != value)
            {
                _totalNinjasDefeated = value;
                Debug.Log("Setting Stats.TotalNinjasDefeated = " + _totalNinjasDefeated);
                ShouldSendInfo = true;
            }
        }
    }

    public static int _totalCoinsCollectedInNinjas;
    public static int TotalCoinsCollectedInNinjas
    {
        get { return _totalCoinsCollectedInNinjas; }
        set 
        {
            if (_totalCoinsCollectedInNinjas != value)
            {
                _totalCoinsCollectedInNinjas = value;
                Debug.Log("Setting Stats.TotalCoinsCollectedInNinjas = " + _totalCoinsCollectedInNinjas);
                ShouldSendInfo = true;
            }
        }
    }

    static int _coinsCollected;
    public static int CoinsCollected
    {
        get { return _coinsCollected; }
        set 
        {
            if (_coinsCollected != value)
            {
                _coinsCollected = value;
                Debug.Log("Setting Stats.CoinsCollected = " + _coinsCollected);
                ShouldSendInfo = true;
            }
        }
    }

    static int _powerUpsCollected;
    public static int PowerUpsCollected
    {
        get { return _powerUpsCollected; }
        set
        {
            if (_powerUpsCollected != value)
            {
                _powerUpsCollected = value;
                Debug.Log("Setting Stats.PowerUpsCollected = " + _powerUpsCollected);
                ShouldSendInfo = true;
            }
        }
    }

    public static int _missionsCompleted;
    public static int MissionsCompleted
    {
        get { return _missionsCompleted; }
        set
        {
            if (_missionsCompleted != value)
            {
                _missionsCompleted = value;
                Debug.Log("Setting Stats.MissionsCompleted = " + _missionsCompleted);
                ShouldSendInfo = true;
            }
        }
    }

	public static int _missionsSkipped;
	public static int MissionsSkipped
	{
		get { return _missionsSkipped; }
		set
		{
			if (_missionsSkipped != value)
			{
				_missionsSkipped = value;
				Debug.Log("Setting Stats.MissionsSkipped = " + _missionsSkipped);
				ShouldSendInfo = true;
			}
		}
	}

	public static int _trapWordsUsedByOpponent;
	public static int TrapWordsUsedByOpponent
	{
		get { return _trapWordsUsedByOpponent; }
		set
		{
			if (_trapWordsUsedByOpponent != value)
			{
				_trapWordsUsedByOpponent = value;
				Debug.Log("Setting Stats.TrapWordsUsedByOpponent = " + _trapWordsUsedByOpponent);
				ShouldSendInfo = true;
			}
		}
	}
    #endregion

    #region Interface Methods

    /// <summary>
    /// Adds one to the slot for this category and flags the stats for sending.
    /// </summary>
    public static void UseTheme(WordManager.eCategories category)
    {
        _themeFrequencies[(int)category] += 1;
        ShouldSendInfo = true;
    }

    /// <summary>
    /// Resets the words, the themes and every counter. It goes through the property setters, so
    /// each counter that changes is logged and raises ShouldSendInfo.
    /// </summary>
    public static void Clear()
    {
        WordsBlob = string.Empty;
        TotalNinjaAttacks = 0;
        NinjaAttacksSurvived = 0;
        TotalNinjasDefeated = 0;
        TotalCoinsCollectedInNinjas = 0;
        CoinsCollected = 0;
        PowerUpsCollected = 0;
        MissionsCompleted = 0;
		TrapWordsUsedByOpponent = 0;
        ThemesBlob = string.Empty;
        NinjasFlawless = 0;
        NinjasFinished = 0;
        NinjasLettersTyped = 0;
        NinjasLettersCorrect = 0;
        MissionsSkipped = 0;
    }

    #endregion
}
