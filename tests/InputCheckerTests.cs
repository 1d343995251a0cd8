using Xunit;

public class InputCheckerTests
{
    [Fact]
    public void WordTypedLetterByLetterMatches()
    {
        var checker = new InputChecker();
        checker.assignNewWord("ninja");
        foreach (char c in "ninj")
        {
            checker.ProcessInput(c.ToString());
            Assert.True(checker.LetterChange());
            Assert.False(checker.wordsMatch());
        }
        Assert.Equal(4, checker.indexOfMatchSoFar());
        Assert.Equal("a", checker.GetCurrentLetter());
        checker.ProcessInput("a");
        Assert.True(checker.wordsMatch());
    }

    [Fact]
    public void WrongLetterResetsProgressAndIsReported()
    {
        var checker = new InputChecker();
        checker.assignNewWord("star");
        checker.ProcessInput("st");
        Assert.Equal(2, checker.indexOfMatchSoFar());
        Assert.True(checker.CheckInput("a"));
        Assert.False(checker.CheckInput("x"));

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
        Assert.False(checker.CheckInput("a"));
        Assert.Equal("", checker.GetCurrentLetter());
        checker.ProcessInput("a");
        Assert.False(checker.wordsMatch());

        checker.assignNewWord("go");
        checker.ProcessInput("go");
        Assert.True(checker.wordsMatch());
        checker.clearWordMatchToWaitForNewOpponent();
        Assert.False(checker.wordsMatch());
        Assert.Equal("", checker.GetCurrentLetter());
    }

    [Fact]
    public void TrapMatchesTheWordWithoutTyping()
    {
        var checker = new InputChecker();
        checker.assignNewWord("shuriken");
        checker.WordMatched_Trap = true;
        checker.ProcessInput("");
        Assert.True(checker.wordsMatch());
    }
}
