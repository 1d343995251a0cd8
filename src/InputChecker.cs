/*
 * Tracks progress through one target word. ProcessInput advances an index on each matching
 * character and sets per-call flags that the caller reads afterwards through wordsMatch,
 * LetterChange and LetterIncorrect. assignNewWord restarts the match, and an empty word makes
 * ProcessInput and CheckInput ignore input.
 */
using UnityEngine;

public class InputChecker
{
	string currentWordToMatch = "";
	/// <summary>
	/// Count of letters matched so far, which is also the index of the next expected letter.
	/// </summary>
	int currentLetterIndexInWordToMatch = 0;

	string lastInputString = "";

	bool wordMatched = false;
	bool wordMatched_Trap = false;

	public bool WordMatched_Trap
	{
		get { return wordMatched_Trap; }
		set
		{
			this.wordMatched_Trap = value;
		}
	}

	/// <summary>
	/// Index reached after the previous character, used to detect forward progress.
	/// </summary>
	int prevIndex = 0;
	bool letterIncorrect = false;
	bool letterChange = false;

	/// <summary>
	/// A mismatch restarts the word from its first letter. For "cat", input "ca" moves the index to
	/// 2 with LetterChange true, and a following "x" resets it to 0 with LetterIncorrect true.
	/// Characters past the end of the word are skipped by the loop bound.
	/// </summary>
	public void ProcessInput(string inputStringChar)
	{
		letterChange = false;
		letterIncorrect = false;

		if (currentWordToMatch.Length == 0)
		{
			// There's no word currently on the table...
			return;
		}

		lastInputString = inputStringChar;
		char inputChar = ' ';
		for (int i = 0; i < lastInputString.Length && currentLetterIndexInWordToMatch < currentWordToMatch.Length; i++)
		{
			inputChar = lastInputString[i];

			if (inputChar == currentWordToMatch[currentLetterIndexInWordToMatch])
			{
				currentLetterIndexInWordToMatch++;
			}
			else
			{
				// Have typed incorrectly. Reset!
				Debug.Log("Mis-Typed word '" + currentWordToMatch + "': '" + inputChar.ToString() + "' does not match '" + currentWordToMatch[currentLetterIndexInWordToMatch].ToString() + "'. Resetting word progress");
				currentLetterIndexInWordToMatch = 0;
				wordMatched = false;

				letterIncorrect = true;
			}

			if (currentLetterIndexInWordToMatch > prevIndex)
			{
				letterChange = true;
			}

			prevIndex = currentLetterIndexInWordToMatch;
		}

		// A set trap flag counts as a match even when the letters are incomplete.
		if (currentLetterIndexInWordToMatch == currentWordToMatch.Length || wordMatched_Trap == true)
		{
			Debug.Log("InputChecker:: Word '" + currentWordToMatch + "' matched!");
			wordMatched = true;
		}

		lastInputString = "";
	}

	public bool wordsMatch()
	{
		return wordMatched;
	}

	public bool LetterChange()
	{
		return letterChange;
	}

	public bool LetterIncorrect()
	{
		return letterIncorrect;
	}

	/// <summary>
	/// Empties the word so input is ignored until assignNewWord.
	/// </summary>
	public void clearWordMatchToWaitForNewOpponent()
	{
		wordMatched = false;
		currentWordToMatch = "";
	}

	public void assignNewWord(string word)
	{
		currentWordToMatch = word;
		currentLetterIndexInWordToMatch = 0;
		prevIndex = 0;
		wordMatched = false; // no point in checking until this variable is changed to true.
		lastInputString = "";
	}

	public int indexOfMatchSoFar()
	{
		return currentLetterIndexInWordToMatch;
	}

	/// <summary>
	/// Returns the next expected letter, or an empty string when there is no word or it is fully
	/// typed.
	/// </summary>
	public string GetCurrentLetter()
	{
		if (currentWordToMatch.Length > 0 && currentLetterIndexInWordToMatch <= (currentWordToMatch.Length - 1))
		{
			return currentWordToMatch[currentLetterIndexInWordToMatch].ToString();
		}
		return "";
	}

	public bool CheckInput(string inputChar)
	{
		if (currentWordToMatch.Length == 0)
		{
			// There's no word currently on the table...
			return false;
		}

		lastInputString = inputChar;

		for (int i = 0; i < lastInputString.Length; i++)
		{
			if (lastInputString[i] == currentWordToMatch[currentLetterIndexInWordToMatch])
			{
				return true;
			}
		}

		return false;
	}
}
