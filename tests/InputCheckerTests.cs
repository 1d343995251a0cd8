/*
 * Exercises InputChecker alone: progress through an assigned word, the reset a wrong letter
 * causes, and how it behaves before any word is set and after the word is cleared.
 */
using Xunit;

// The typing rules a round rests on: a wrong letter starts the word again; no word, no input.
public class InputCheckerTests
{
    [Fact]
    public void WrongLetterResetsProgressAndIsReported()
    {
        var checker = new InputChecker();
        checker.assignNewWord("star");
        // Two correct letters put the match index at 2. CheckInput then answers for the third
        // letter, accepting "a" and refusing "x".
        checker.ProcessInput("st");
        Assert.Equal(2, checker.indexOfMatchSoFar());
        Assert.True(checker.CheckInput("a"));
        Assert.False(checker.CheckInput("x"));

        // Processing the wrong letter flags it as incorrect and reports no letter change. It also
        // sends the index back to 0, so the word must be typed again from the start.
        checker.ProcessInput("x");
        Assert.True(checker.LetterIncorrect());
        Assert.False(checker.LetterChange());
        Assert.Equal(0, checker.indexOfMatchSoFar());
        Assert.False(checker.wordsMatch());
    }

    [Fact]
    public void EmptyWordTakesNoInput()
    {
        var checker = new InputChecker();
        // With no word assigned, no letter is accepted, the current letter is "", and processed
        // input never makes a match.
        Assert.False(checker.CheckInput("a"));
        Assert.Equal("", checker.GetCurrentLetter());
        checker.ProcessInput("a");
        Assert.False(checker.wordsMatch());

        checker.assignNewWord("go");
        checker.ProcessInput("go");
        Assert.True(checker.wordsMatch());
        // Clearing the match drops both the completed state and the current letter, back to the
        // state before any word.
        checker.clearWordMatchToWaitForNewOpponent();
        Assert.False(checker.wordsMatch());
        Assert.Equal("", checker.GetCurrentLetter());
    }
}
