/*
 * Describes one target word along with its trap words, accepted near-misses, difficulty and
 * limits, and finds words in chat text. FindFullWord and FindPartialWord both escape the word for
 * regex and match without regard to case. On a hit, each wraps every occurrence in
 * "[colour]...[-]" tags in the caller's string and returns true. FindFullWord adds \b on both
 * sides so that only whole words match.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class Word
{
  public string m_sTargetWord = "";
  public List<string> m_sTrapWords;
  public List<string> m_sCloseEnough;
  public int m_iDifficulty;
  public float m_fTimeLimit;
  public int m_iMessageLimit;
  
  public string m_sKey
  {
    // The key joins the target word and the difficulty, so "cat" with difficulty 2 gives "cat2".
    get { return m_sTargetWord + m_iDifficulty; }
  }
  
  public Word()
  {
    m_sTrapWords = new List<string>();
    m_sCloseEnough = new List<string>();
  }
  
  public override string ToString()
  {
    // Each trap is followed by ", ", so the text ends with a trailing separator.
    string sWord = "Word: " + m_sTargetWord + "; Difficulty: " + m_iDifficulty + "; Time: " + m_fTimeLimit + "; Message: " + m_iMessageLimit + "; Traps: ";
    
    foreach(string strTrap in m_sTrapWords)
    {
      sWord += (strTrap + ", ");
    }
    
    return sWord;
  }

  public bool FindFullWord(string p_sWord, ref string p_sMessage, string p_sColor)
  {
    string pattern = @"\b" + Regex.Escape(p_sWord) + @"\b";
    if (Regex.IsMatch(p_sMessage, pattern, RegexOptions.IgnoreCase))
    {
      // $& inserts the matched text itself, which keeps the message's own casing; for example,
      // "Fire" with colour X becomes "[X]Fire[-]".
      string replacement = "[" + p_sColor + "]" + "$&" + "[-]";
      p_sMessage = Regex.Replace(p_sMessage, pattern, replacement, RegexOptions.IgnoreCase);
      Debug.Log("Found word: " + p_sWord);
      return true;
    }

    return false;
  }

  public bool FindPartialWord(string p_sWord, ref string p_sMessage, string p_sColor)
  {
    // Without \b, "cat" also matches inside "category", and every such match is tagged.
    string pattern = Regex.Escape(p_sWord);
    if (Regex.IsMatch(p_sMessage, pattern, RegexOptions.IgnoreCase))
    {
      string replacement = "[" + p_sColor + "]" + "$&" + "[-]";
      p_sMessage = Regex.Replace(p_sMessage, pattern, replacement, RegexOptions.IgnoreCase);
      Debug.Log("Found word: " + p_sWord);
      return true;
    }

    return false;
  }
};
