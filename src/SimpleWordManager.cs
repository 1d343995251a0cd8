using System.Collections.Generic;
using UnityEngine;

public class SimpleWordManager
{
	public enum wordListSizes
	{
		small,
		medium,
		large
	}

	public enum KeyboardButtons
	{
		letterKey,
		SpaceKey
	}

	// Word lists are in Resources/WordLists: one word a line, shortest first; French ones end in _FR
	private static string wordListsFolder = "WordLists/";

	public List<string> selectedWordList = new List<string>();

	// The words of each size that have not been given out yet, shuffled
	private List<string>[] wordsLeft = new List<string>[3];
	private List<string>[] sizedWordLists = new List<string>[3];

	public void InitializeWordLists(string keyword, SelectedLanguage.Language language)
	{
		string wordListName = keyword;
		if (language == SelectedLanguage.Language.French)
		{
			wordListName += "_FR";
		}
		selectedWordList = loadWordList(wordListName);

		// The list is sorted shortest first: its first, middle and last thirds are the small, medium and large words
		int third = selectedWordList.Count / 3;
		sizedWordLists[(int)wordListSizes.small] = selectedWordList.GetRange(0, third);
		sizedWordLists[(int)wordListSizes.medium] = selectedWordList.GetRange(third, selectedWordList.Count - 2 * third);
		sizedWordLists[(int)wordListSizes.large] = selectedWordList.GetRange(selectedWordList.Count - third, third);

		for (int i = 0; i < wordsLeft.Length; i++)
		{
			wordsLeft[i] = new List<string>();
		}
		Debug.Log("SimpleWordManager :: loaded word list " + wordListName + " of " + selectedWordList.Count + " words");
	}

	// A word of that size; no word comes twice until every word of that size has been given
	public string getNextWord(wordListSizes size)
	{
		List<string> words = wordsLeft[(int)size];
		if (words.Count == 0)
		{
			words.AddRange(WordListUtilities.MakeShuffledSizedList(sizedWordLists[(int)size].Count, sizedWordLists[(int)size]));
		}

		string word = words[words.Count - 1];
		words.RemoveAt(words.Count - 1);
		return word;
	}

	public void initializeWordListTest(string wordListName)
	{
		selectedWordList = loadWordList(wordListName);
	}

	public static List<string> loadWordList(string wordListName)
	{
		List<string> words = new List<string>();
		foreach (List<string> row in CSVParser.parseCSV(wordListsFolder + wordListName, ';'))
		{
			words.Add(row[0]);
		}
		return words;
	}
}
