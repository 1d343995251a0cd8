using System.Collections.Generic;
using Xunit;

// The ChatFu fight's message rules: the words a message holds, and what a player's messages use.
public class FightDataTests
{
    [Fact]
    public void ActiveTrapWordIsCaughtAndOnlyPunctuationCountsAsPunctuation()
    {
        var word = new Word { m_sTargetWord = "ninja" };
        word.m_sTrapWords.Add("sword");
        var fight = new FightData();
        fight.SetWord(word, WordManager.eCategories.General1);
        var caughtWords = new List<string>();
        var caughtTraps = new List<string>();

        int results = fight.CheckMessage("my Sword 42", true, out string formatted, ref caughtWords, ref caughtTraps);
        Assert.Equal((int)FightData.CheckResults.CR_TrapWord, results);
        Assert.Equal(new[] { "sword" }, caughtTraps);
        Assert.Empty(caughtWords);
        Assert.Equal("my [CC0000]Sword[-] 42", formatted);
        Assert.True(fight.m_bUsingNumbers);
        Assert.False(fight.m_bUsingPunctuation);

        fight.CheckMessage("ninja!", true, out formatted, ref caughtWords, ref caughtTraps);
        Assert.Equal(new[] { "ninja" }, caughtWords);
        Assert.True(fight.m_bUsingPunctuation);
    }
}
