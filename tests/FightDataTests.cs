/*
 * Checks FightData's message scan and the Stats figures directly, with no scene running. The first
 * test passes two messages to one FightData and checks what each scan reports and which flags it
 * sets. The second test pads a short themes list and then clears every figure.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// The ChatFu fight's rules: the words a message holds, what a player's messages use, and the player's statistics.
public class FightDataTests
{
    [Fact]
    public void ActiveTrapWordIsCaughtAndOnlyPunctuationCountsAsPunctuation()
    {
        var word = new Word { m_sTargetWord = "ninja" };
        word.m_sTrapWords.Add("sword");
        var fight = new FightData();
        // A single trap word, "sword", is set on the target word "ninja", so a message can hit
        // either list.
        fight.SetWord(word, WordManager.eCategories.General1);
        var caughtWords = new List<string>();
        var caughtTraps = new List<string>();

        // The capitalised "Sword" still counts as the trap. It comes back wrapped in the red tag
        // with its own case kept, and the digits in "42" raise m_bUsingNumbers.
        int results = fight.CheckMessage("my Sword 42", true, out string formatted, ref caughtWords, ref caughtTraps);
        Assert.Equal((int)FightData.CheckResults.CR_TrapWord, results);
        Assert.Equal(new[] { "sword" }, caughtTraps);
        Assert.Empty(caughtWords);
        Assert.Equal("my [CC0000]Sword[-] 42", formatted);
        Assert.True(fight.m_bUsingNumbers);
        Assert.False(fight.m_bUsingPunctuation);

        // The same lists go in again by ref, so the target word lands in the caughtWords the first
        // call left empty. The "!" is what raises m_bUsingPunctuation.
        fight.CheckMessage("ninja!", true, out formatted, ref caughtWords, ref caughtTraps);
        Assert.Equal(new[] { "ninja" }, caughtWords);
        Assert.True(fight.m_bUsingPunctuation);
    }

    [Fact]
    public void StatsClearResetsEveryFigureAndAShortThemesListLoads()
    {
        // One "0" for each category, joined by commas. With four categories this gives "0,0,0,0".
        string none = string.Join(",", new string[System.Enum.GetNames(typeof(WordManager.eCategories)).Length].Select(_ => "0"));
        Stats.ThemesBlob = "3,1";
        // A list shorter than the categories is padded with zeros. Substring(3) drops the first
        // two "0" entries, so with four categories "3,1" reads back as "3,1,0,0".
        Assert.Equal("3,1" + none.Substring(3), Stats.ThemesBlob);
        Stats.NinjasFlawless = Stats.NinjasFinished = Stats.NinjasLettersTyped = Stats.NinjasLettersCorrect = Stats.MissionsSkipped = 2;

        Stats.Clear();
        Assert.Equal(none, Stats.ThemesBlob);
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { Stats.NinjasFlawless, Stats.NinjasFinished, Stats.NinjasLettersTyped, Stats.NinjasLettersCorrect, Stats.MissionsSkipped });
    }
}
