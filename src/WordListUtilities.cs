using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static helpers that pick random subsets from a word list; the instance members only serve a
/// manual test run.
/// </summary>
public class WordListUtilities {
    // Takes in a size, returns a list that is exactly that size that has been
    // retrieved exclusively from the given wordList param before being returned.
    // IMPORTANT IMPLEMENTATION NOTE: It is assumed that the words in wordList start with the smallest words, then smoothly Progress to the largest.
    public static List<string> makeRandomWordList(int requestedSize, List<string> wordList) {
        // There will definitely be at least one word in wordList in this assumption.
        List<int> wordLengths = new List<int>(); // This list records the length of each batch of same-letter words. The indexes of this list should match the indexes of the other lists.
        List<int> wordRanges = new List<int>(); // This list records how many words there are for each word length.
        List<string> words = new List<string>(); // This list will be the one that is ultimately returned.
        // Determines how long the first word in the word list is. Assumes each subsequent word is larger than the last.
        int length = wordList[0].Length;
        int count = 0; // This is for counting how many words are in the list so far, each time a new letter-length is reached.
        int emptyRanges = 0; // This is a counter to see how many ranges of the word list there are where there are no words of a specific length.
        // Iterate through entire word list.
        for (int i = 0; i < wordList.Count; i++) {
            if (wordList[i].Length == length) {
                count++;
            }
            else {
                if (count == 0) {
                    Debug.LogWarning("WordListUtilities:: There are no words of length " + length + "! Fix this word list.");
                    emptyRanges++;
                }
                wordLengths.Add(length);
                wordRanges.Add(count);
                count = 1; // Reset this for the next letter-length encountered, counting the current word.
                length = wordList[i].Length; // Set length to be next letter-length encountered.
            }
        }
        // Record the last letter-length encountered.
        wordLengths.Add(length);
        wordRanges.Add(count);
        // Find smallest wordRange value so that list returned is of the size smallest wordRange >= requestedSize
        int overlapSize = int.MaxValue;
        int overlapSizeIndex = 0;

        for (int i = 0; i < wordRanges.Count; i++) {
            if(wordRanges[i] < overlapSize && wordRanges[i] > 0) {
                overlapSize = wordRanges[i];
                overlapSizeIndex = i;
            }
        }
        // Capping at the smallest non-empty range keeps the index in the final loop inside every
        // range.
        if(requestedSize > overlapSize) {
            Debug.LogWarning("makeRandomWordList() requestedSize of " + requestedSize + " words is larger than list of " + wordLengths[overlapSizeIndex] + "-letter words, which only has " + overlapSize + " words. Will return list of size " + overlapSize + " instead.");

            requestedSize = overlapSize;
        }

        // Next, break the word list up into lists of letter-words, in preparation for randomization.
        List<string>[] wordRangeLists = new List<string>[wordRanges.Count]; // The length of this list is the number of different sizes for the words.
        int currentWordIndex = 0;
        for (int i = 0; i < wordRanges.Count; i++) {
            // Ranges with zero words leave a null slot here; ShuffleList skips null and the final
            // loop checks the count again.
            if (wordRanges[i] > 0) {
                wordRangeLists[i] = new List<string>();
                int limit = wordRanges[i];
                for (int j = 0; j < limit; j++) {
                    // currentWordIndex runs through wordList in order, so each range takes exactly
                    // the contiguous run it was counted from.
                    wordRangeLists[i].Add(wordList[currentWordIndex]);
                    currentWordIndex++;
                }
            }
        }
        // For each word range, randomly shuffle its contents.
        for (int i = 0; i < wordRangeLists.Length; i++) {
            ShuffleList(wordRangeLists[i]);
        }
        // Iterate through words, grab first n amount of words for each list (likely n = 3)
        // Add these first n-amount of words to the word list returned.
        for (int i = 0; i < wordRanges.Count; i++) {
            for (int j = 0; j < requestedSize; j++) {
                if(wordRanges[i] > 0) {
                    words.Add(wordRangeLists[i][j]);
                }
            }
        }
        // Return the completed list.
        return words;
    }

    public static List<string> MakeShuffledSizedList(int requestedSize, List<string> wordList) {
        List<string> sizedList = new List<string>();

        if (wordList.Count < requestedSize) {
            Debug.Log("WordListUtilities :: Word List length of " + wordList.Count +" is shorter than requested length of " + requestedSize);
            requestedSize = wordList.Count;
        }

        // Shuffles the caller's list in place, so wordList comes back reordered. A requestedSize
        // of zero or less returns an empty list.
        ShuffleList(wordList);
        for (int i = 0; i < requestedSize; i++) {
            sizedList.Add(wordList[i]);
        }
        return sizedList;
    }

    // Randomly shuffle a list by bringing each item to the front, and replacing its old spot with the front item
    private static void ShuffleList (List<string> list) {
        if (list != null) {
            int n = list.Count;
            while (n > 1) {
                n--;
                // The int overload of Random.Range leaves out its max, so n + 1 lets k equal n and
                // an item may stay where it is. Swapping from the back down gives every order the
                // same chance.
                int k = UnityEngine.Random.Range(0, n + 1);
                string item = list[k];
                list[k] = list[n];
                list[n] = item;
            }
        }
        
    }

    
    public void RunTest(string wordListName) {
        List<string> wordList = new List<string>();
        SimpleWordManager wordManager = new SimpleWordManager();

        // Hand in a wordListName here corresponding to a word list you want to randomize.
        wordManager.initializeWordListTest(wordListName);
        wordList = wordManager.selectedWordList;

        int randomizedSize = 3;
        List<string> randomizedList = makeRandomWordList(randomizedSize, wordList);
        Debug.Log("Randomized Word List (size " + randomizedSize + ") => " + printWordList(randomizedList));

    }

    private string printWordList(List<string> words) {
        string s = "";

        for (int i = 0; i < words.Count; i++) {
            // Every word is followed by a comma, including the last.
            s = s + words[i] + ",";
        }
        return s;
    }
}
