using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives the ninjas their words: the words of every word list (Resources/WordLists), shortest first.
/// </summary>
public class WordManager : ManagerBase<WordManager>
{
    // The word themes, one per word list of WordListsManager.wordListsKeywords, in its order
    public enum eCategories
    {
        General1,
        PopCulture,
        Sports,
        FoodDrink,
        WorldTour,
        School,
        Books,
        Technology,
        Science,
        VideoGames,
        TVShows,
        Movies,
        Music,
        Cartoons,
        ComicBooks,
        Comedy,
        SciFi
    }

    static readonly string[] categoryNames =
    {
        "General", "Pop Culture", "Sports", "Food and Drink", "World Tour", "School", "Books", "Technology", "Science",
        "Video Games", "Television", "Movies", "Music", "Cartoons", "Comics", "Comedy", "Sci-Fi"
    };

    List<string> words = new List<string>();

    public static string CategoryToString(eCategories p_eCategory)
    {
        return categoryNames[(int)p_eCategory];
    }

    protected override void Awake()
    {
        base.Awake();

        foreach (string keyword in WordListsManager.wordListsKeywords)
        {
            words.AddRange(SimpleWordManager.loadWordList(keyword));
        }
        words.Sort(CompareLength);
        Debug.Log("WordManager :: loaded " + words.Count + " words");
    }

    static int CompareLength(string a, string b)
    {
        return a.Length - b.Length;
    }

    /// <summary>
    /// A word that is not in p_UsedWords, from the shortest tenth of the words left (difficulty 0)
    /// to the longest tenth (difficulty 1)
    /// </summary>
    public string GetNinjaWord(float p_fDifficulty, List<string> p_UsedWords)
    {
        List<string> wordsLeft = new List<string>();
        foreach (string word in words)
        {
            if (!p_UsedWords.Contains(word))
            {
                wordsLeft.Add(word);
            }
        }

        int range = wordsLeft.Count / 10 + 1;
        int start = Mathf.RoundToInt(Mathf.Clamp01(p_fDifficulty) * (wordsLeft.Count - range));

        return wordsLeft[start + Random.Range(0, range)];
    }
}
