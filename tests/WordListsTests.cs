using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The word lists a round draws from, by size, in each language.
public class WordListsTests
{
    /// <summary>
    /// The list's name, used both as its resource path under WordLists and as its file name with
    /// ".txt".
    /// </summary>
    const string WordList = "0_wordlist_general1";

    [Fact]
    public void WordsComeBySizeWithoutRepeatsUntilEachSizeIsSpent()
    {
        var words = new SimpleWordManager();
        words.InitializeWordLists(WordList, SelectedLanguage.Language.English);
        List<string> list = words.selectedWordList;
        // The list is split into three equal sizes by integer division, so 30 words give 10 of
        // each. The checks below expect a word count that divides by 3.
        int perSize = list.Count / 3;
        var sizes = new[] { SimpleWordManager.wordListSizes.small, SimpleWordManager.wordListSizes.medium, SimpleWordManager.wordListSizes.large };
        List<string>[] given = sizes.Select(size => Enumerable.Range(0, perSize).Select(i => words.getNextWord(size)).ToList()).ToArray();

        // With both sides sorted, equality means every word of the list was given exactly once
        // across the three sizes.
        Assert.Equal(list.OrderBy(w => w), given.SelectMany(w => w).OrderBy(w => w));
        // Words come out by length: no small word is longer than any medium one, and none of these
        // is longer than any large one.
        Assert.True(given[0].Max(w => w.Length) <= given[1].Min(w => w.Length));
        Assert.True(given[1].Max(w => w.Length) <= given[2].Min(w => w.Length));
        // Once all small words have been drawn, asking again gives a small word again.
        Assert.Contains(words.getNextWord(SimpleWordManager.wordListSizes.small), given[0]);

        words.InitializeWordLists(WordList, SelectedLanguage.Language.French);
        // The French list is the "_FR" file's first column.
        Assert.Equal(CSVParser.parseCSV("WordLists/" + WordList + "_FR", ';').Select(row => row[0]), words.selectedWordList);
    }

    // A list saved with Windows line endings reads as the same rows, with no blank ones.
    [Fact]
    public void WindowsLineEndingsReadAsTheSameRows()
    {
        string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "WordLists");
        string copy = Path.Combine(folder, "crlf_" + WordList + ".txt");
        // The copy turns every "\n" into "\r\n" and ends with an extra line break, so it checks
        // both the line endings and a trailing empty line.
        File.WriteAllText(copy, File.ReadAllText(Path.Combine(folder, WordList + ".txt")).Replace("\n", "\r\n") + "\r\n");
        try
        {
            Assert.Equal(CSVParser.parseCSV("WordLists/" + WordList, ';'), CSVParser.parseCSV("WordLists/crlf_" + WordList, ';'));
        }
        finally
        {
            // The copy is deleted even when the check fails, so it does not stay among the word
            // lists.
            File.Delete(copy);
        }
    }
}
