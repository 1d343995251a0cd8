/*
 * Holds a player's profile, currencies and unlock lists, and marks when that data needs sending.
 * coins and powerUps never store a value below zero, and AddPowerUps also caps power-ups at
 * MAX_NINJA_STARS. Each Add or Remove method sets shouldSendInfo through SendInfo, while
 * CancelSend clears that flag and zeroes sendTimer. The Add methods also add the raw amount to the
 * global Stats totals before any clamping.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerInfo
{
  private const int MAX_NINJA_STARS = 99;
  public string userid;
  public string username;
  public string lastUpdate;
  public int m_iAvatarType;
  public int m_iAccessoryType;
  public int m_iArena;
	
  public Texture m_tProfilePhoto;
  
  
  public float sendDelay = 5.0f;
  public float sendTimer;
  
  public bool p_bNextDoubleCoins = false;

  private int _coinsCurrency;
  public int coins
  {
    get { return _coinsCurrency; }
    set 
    {
      // Negative results are clamped to zero; for example, 10 coins minus 15 stores 0.
      _coinsCurrency = value < 0 ? 0 : value;
    }
  }

  private int _powerUps;
  public int powerUps
  {
    get { return _powerUps; }
    set 
    {
      _powerUps = value < 0 ? 0 : value;
    }
  }
  
  public bool shouldSendInfo;

  public List<int> UnlockedCharacter { get; set; }
  public List<int> UnlockedAccessory { get; set; }
  public List<int> UnlockedArenas { get; set; }
  public List<int> UnlockedUpgrades { get; set; }
  public List<int> UnlockedThemes { get; set; }
  public List<int> UnlockedAchievements { get; set; }
  
  public PlayerInfo()
  {
    m_iAvatarType = 1; 
    m_iAccessoryType = 0;
	
    p_bNextDoubleCoins = false;
    m_iArena = 1;
    p_bNextDoubleCoins = false;

    // Themes 0 to 4 start unlocked, and every other unlock list starts empty.
    UnlockedCharacter = new List<int>();
    UnlockedAccessory = new List<int>();
    UnlockedArenas = new List<int>();
    UnlockedUpgrades = new List<int>();
    List<int> themes = new List<int>();
    themes.Add(0);
    themes.Add(1);
    themes.Add(2);
    themes.Add(3);
    themes.Add(4);
    UnlockedThemes = themes;
    UnlockedAchievements = new List<int>();
  }
  
  public void SendInfo()
  {
    shouldSendInfo = true;
  }
  
  public void CancelSend()
  {
    shouldSendInfo = false;
    sendTimer = 0;
  }
  
  public void AddCoins(int p_iCoins)
  {
    Stats.CoinsCollected += p_iCoins;
    coins += p_iCoins;
    SendInfo();
  }

  public void RemoveCoins(int p_iCoins)
  {
    coins -= p_iCoins;
    SendInfo();
  }

  public void AddPowerUps(int p_iPowerUps)
  {
    Stats.PowerUpsCollected += p_iPowerUps;
    powerUps += p_iPowerUps;
    // For example, 95 power-ups plus 10 gives 105, which is cut to 99, while Stats still counts
    // all 10.
    if (powerUps > MAX_NINJA_STARS)
    {
      powerUps = MAX_NINJA_STARS;
    }

    SendInfo();
  }
  
  public void RemovePowerUps(int p_iPowerUps)
  {
    powerUps -= p_iPowerUps;
    SendInfo();
  }

  public enum Upgrade
  {
    DefenseBreak,
    SpringingTheTrap,
    EveryGameImShuffling,
    SecondChance,
    SlowerLaterns,
    NinjaResilience,
    StarPower,
    CoinMagnet,
    BiggerSelection
  }
}
