/*
 * Tracks the state of one word fight: the target Word and its traps, how the fight ended, timing,
 * coins, and flags for missions. SetWord must run before CheckMessage or TrapWordsAsString,
 * because both read m_Word and m_aTrapStatus, and SetWord sizes that array to the trap count.
 * CheckMessage colours matches in each chat message through Word's Find methods, reports the hits
 * as CheckResults bit flags, and then updates the mission counters from the raw text. Won and Lost
 * close the fight by stamping the end time and raising m_bShouldShowResults. Reset clears the
 * counters and flags but leaves the word and trap state alone.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class FightData
{
  const string RED_COLOR = "CC0000";
  const string GREEN_COLOR = "33CC33";
  const string BLACK_COLOR = "00000";
  const string BLUE_COLOR = "3333FF";

  /// <summary>
  /// The values are powers of two so that CheckMessage can OR several of them into one int; for
  /// example, a message holding both the target word and a trap returns 1 | 2 = 3.
  /// </summary>
  public enum CheckResults
  {
    CR_None = 0,
    CR_TargetWord = 1,
    CR_TrapWord = 2,
    CR_CloseWord = 4
  }

  public enum WordStatus
  {
    WS_None,
    WS_Fighting,
    WS_Won,
    WS_Abort,
    WS_Expired,
    WS_BadWord,
    WS_TrapWord
  }

  public Word m_Word;
  public WordManager.eCategories m_eCategory;

  public WordStatus m_eWordStatus;
  public System.DateTime m_fStartTime;
  public System.DateTime m_fEndTime;
  public string m_sSaidWord;
  public int m_iPoints;
  public bool m_bShouldShowResults;
  public bool m_bCloseEnough;

  public int m_iCoinsAppeared;
  int _iCoinsCollected;

  public int m_iSwaps;
  public int m_iPowerUpsUsed;

  /// <summary>
  /// Holds one entry per trap word, matched by index to m_Word.m_sTrapWords, and SetWord fills
  /// every entry with 0. CheckMessage tests an entry with &gt; -1 and TrapWordsAsString tests it
  /// with &gt;= 0, so a negative entry leaves that trap out of both.
  /// </summary>
  public int[] m_aTrapStatus;
  public int m_iActiveTraps;

  public bool m_bUsingLowercase;
  public bool m_bUsingNumbers;
  public bool m_bUsingPunctuation;
  public bool m_bOpponentLaughed;
  public int m_iTimesLaughed;
  public int m_iMessagesSent;

  public bool m_bDoubleCoins;
  public int m_iMissionsComplete;
  public bool m_bNinjasBonus;

  public Texture2D m_tScreenShot;

  /// <summary>
  /// The setter keeps only the last 140 characters: a longer value is cut to its tail, the text
  /// before the first space in that tail is dropped, and "... " is put in front. For example, a
  /// 200-character value keeps characters 60 to 199; if the first space in that tail is at index 5,
  /// the stored text is "... " plus the tail from that space on.
  /// </summary>
  public string m_strLastStatement
  {
    get { return _strLastStatement; }
    set
    {
      if (value.Length > 140)
      {
        string str = value.Substring(value.Length - 140);
        int index = str.IndexOf(" ");
        // A tail whose only space is its last character is kept whole rather than cut down to that
        // single space.
        if (index > -1 && index + 1 < str.Length)
        {
          str = str.Substring(index);
        }
        _strLastStatement = "... " + str;
      }
      else
        _strLastStatement = value;
    }
  }

  public int m_iFinishingMove;
  public bool m_bBragged;

  /// <summary>
  /// The setter caps stored coins at 75, so assigning 80 stores 75. Reset writes the backing field
  /// directly and skips this cap.
  /// </summary>
  public int m_iCoinsCollected
  {
    get { return _iCoinsCollected; }
    set
    {
      int newValue = value;
      if (newValue > 75)
      {
        newValue = 75;
      }

      _iCoinsCollected = newValue;
    }
  }
  string _strLastStatement;
  public int PlayerMessagesCount { get; set; }
  public bool hasShuffled { get; set; }
  /// <summary>
  /// m_Word stays null until SetWord is called.
  /// </summary>
  public FightData()
  {
    m_Word = null;
    Reset();
  }

  public void Reset()
  {
    m_iSwaps = 0;
    m_iPowerUpsUsed = 0;
    m_eWordStatus = WordStatus.WS_None;
    m_sSaidWord = "";
    // Start and end are both set to now, so end minus start stays near zero until Won or Lost
    // stamps the end time.
    m_fStartTime = System.DateTime.Now;
    m_fEndTime = System.DateTime.Now;
    m_iPoints = 0;
    _iCoinsCollected = 0;
    m_iCoinsAppeared = 0;
    m_iSwaps = 0;
    m_bUsingLowercase = false;
    m_bUsingNumbers = false;
    m_bUsingPunctuation = false;
    m_bOpponentLaughed = false;
    m_iTimesLaughed = 0;

    m_iMessagesSent = 0;
    m_bShouldShowResults = false;
    m_bDoubleCoins = false;
    m_iMissionsComplete = 0;
    m_bNinjasBonus = false;
    m_tScreenShot = null;
    m_strLastStatement = "";
    m_iFinishingMove = 0;
    m_bBragged = false;
    m_bCloseEnough = false;
    PlayerMessagesCount = 0;
    hasShuffled = false;
  }

  /// <summary>
  /// Won and Lost both stamp m_fEndTime and raise m_bShouldShowResults. Lost also stores the
  /// caller's reason as the status and the caller's text in m_sSaidWord.
  /// </summary>
  public void Won(string p_strSaidWord = "")
  {
    m_fEndTime = System.DateTime.Now;
    m_eWordStatus = WordStatus.WS_Won;
    m_bShouldShowResults = true;
    m_sSaidWord = p_strSaidWord;
  }

  public void Lost(WordStatus p_eReason, string p_strLostText)
  {
    m_fEndTime = System.DateTime.Now;
    m_bShouldShowResults = true;
    m_eWordStatus = p_eReason;
    m_sSaidWord = p_strLostText;
  }

  public void SetWord(Word p_Word, WordManager.eCategories p_eCategory)
  {
    m_eCategory = p_eCategory;
    m_Word = p_Word;

    // The trap state is rebuilt for each word, and every entry starts at 0, which counts as active
    // for both CheckMessage and TrapWordsAsString.
    m_iActiveTraps = m_Word.m_sTrapWords.Count;
    m_aTrapStatus = new int[m_iActiveTraps];
    for (int i = 0; i < m_iActiveTraps; ++i)
      m_aTrapStatus[i] = 0;
  }

  /// <summary>
  /// Returns the OR of the CheckResults flags and hands back the message with every hit wrapped in
  /// colour tags. The caught lists are appended to, never cleared. The target word matches
  /// anywhere, even inside a longer word, while traps and close words must match as whole words.
  /// Hits use RED_COLOR when p_bOutgoing is true and GREEN_COLOR otherwise, and close words are
  /// checked only on incoming messages.
  /// </summary>
  public int CheckMessage(string p_sMessage, bool p_bOutgoing, out string o_sFormattedString, ref List<string> o_lCaughtWords, ref List<string> o_lCaughtTraps)
  {
    int results = (int)CheckResults.CR_None;
    // Each Find call rewrites o_sFormattedString, so later searches run on text that already holds
    // the tags from earlier hits.
    o_sFormattedString = p_sMessage;
    if (m_Word.FindPartialWord(m_Word.m_sTargetWord, ref o_sFormattedString, p_bOutgoing ? RED_COLOR : GREEN_COLOR))
    {
      results |= (int)CheckResults.CR_TargetWord;
      o_lCaughtWords.Add(m_Word.m_sTargetWord);
    }

    for (int i = 0; i < m_Word.m_sTrapWords.Count; ++i)
    {
      string wordColor = "";
      if (p_bOutgoing)
      {
        wordColor = RED_COLOR;
      }
      else
      {
        wordColor = GREEN_COLOR;
      }
      if (m_aTrapStatus[i] > -1)
      {
        string trapWord = m_Word.m_sTrapWords[i];

        if (m_Word.FindFullWord(trapWord, ref o_sFormattedString, wordColor))
        {
          results |= (int)CheckResults.CR_TrapWord;
          o_lCaughtTraps.Add(trapWord);
          // Every trap hit, outgoing or incoming, is added to the global Stats counter, whose
          // setter also flags the stats for sending.
          ++Stats.TrapWordsUsedByOpponent;
        }
      }
    }

    if (!p_bOutgoing)
    {
      for (int i = 0; i < m_Word.m_sCloseEnough.Count; ++i)
      {
        string close = m_Word.m_sCloseEnough[i];
        if (m_Word.FindFullWord(close, ref o_sFormattedString, GREEN_COLOR))
        {
          results |= (int)CheckResults.CR_CloseWord;
          o_lCaughtWords.Add(close);
        }
      }
    }

    // Mission tracking reads the original message, not the tagged copy.
    ProcessMessageForMissions(p_sMessage, p_bOutgoing);

    return results;
  }

  /// <summary>
  /// Joins the active trap words with " / " between them, and returns an empty string when no trap
  /// is active.
  /// </summary>
  public string TrapWordsAsString()
  {
    string sTrapWords = "";
    for (int iTrap = 0; iTrap < m_Word.m_sTrapWords.Count; ++iTrap)
    {
      if (m_aTrapStatus[iTrap] >= 0)
      {
        if (sTrapWords.Length > 0)
          sTrapWords += " / ";
        sTrapWords += m_Word.m_sTrapWords[iTrap];
      }
    }

    return sTrapWords;
  }

  /// <summary>
  /// For outgoing messages, adds one to the messages-sent count and sets the lowercase, digit and
  /// punctuation flags the first time each appears; these flags stay set until Reset. The
  /// punctuation class covers the ASCII ranges ! to /, : to @, [ to ` and { to ~. Each whole-word
  /// "lol" in any case adds one to m_iTimesLaughed, so "lol LOL" adds 2. Incoming messages only set
  /// m_bOpponentLaughed, on a whole-word "lol" or "haha".
  /// </summary>
  void ProcessMessageForMissions(string p_sMessage, bool p_bOutgoing)
  {
    if (p_bOutgoing)
    {
      ++m_iMessagesSent;

      if (!m_bUsingLowercase && Regex.IsMatch(p_sMessage, "[a-z]"))
      {
        m_bUsingLowercase = true;
      }

      if (!m_bUsingNumbers && Regex.IsMatch(p_sMessage, "[0-9]"))
      {
        m_bUsingNumbers = true;
      }

      if (!m_bUsingPunctuation && Regex.IsMatch(p_sMessage, "[!-/:-@\\[-`{-~]"))
      {
        m_bUsingPunctuation = true;
      }

      MatchCollection matches = Regex.Matches(p_sMessage, @"\blol\b", RegexOptions.IgnoreCase);
      if (matches.Count > 0)
      {
        m_iTimesLaughed += matches.Count;
      }
    }
    else
    {
      if (!m_bOpponentLaughed)
      {
        string[] laugh = new string[] {@"\blol\b", @"\bhaha\b"};
        for (int i = 0; i < laugh.Length; ++i)
        {
          if (Regex.IsMatch(p_sMessage, laugh[i], RegexOptions.IgnoreCase))
          {
            m_bOpponentLaughed = true;
          }
        }
      }
    }
  }
}
