using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;
using UnityEngine;
using UnityEngine.SceneManagement;

// The word lists a round draws from, the data-file parser and the saved language.
public class WordsAndLanguageTests
{
    const string WordList = "0_wordlist_general1";

    [Fact]
    public void WordsComeBySizeWithoutRepeatsUntilEachSizeIsSpent()
    {
        var words = new SimpleWordManager();
        words.InitializeWordLists(WordList, SelectedLanguage.Language.English);
        List<string> list = words.selectedWordList;
        int perSize = list.Count / 3;
        var sizes = new[] { SimpleWordManager.wordListSizes.small, SimpleWordManager.wordListSizes.medium, SimpleWordManager.wordListSizes.large };
        List<string>[] given = sizes.Select(size => Enumerable.Range(0, perSize).Select(i => words.getNextWord(size)).ToList()).ToArray();

        Assert.Equal(list.OrderBy(w => w), given.SelectMany(w => w).OrderBy(w => w));
        Assert.True(given[0].Max(w => w.Length) <= given[1].Min(w => w.Length));
        Assert.True(given[1].Max(w => w.Length) <= given[2].Min(w => w.Length));
        Assert.Contains(words.getNextWord(SimpleWordManager.wordListSizes.small), given[0]);

        words.InitializeWordLists(WordList, SelectedLanguage.Language.French);
        Assert.Equal(CSVParser.parseCSV("WordLists/" + WordList + "_FR", ';').Select(row => row[0]), words.selectedWordList);
        new WordListUtilities().RunTest(WordList + "_FR");
    }

    // gameStart opens the scenes in the saved language or, with none saved, the system's; the fight scene saves it.
    [Fact]
    public void LanguageIsTheSavedOneElseTheSystemsAndTheFightSceneSavesIt()
    {
        string dir = Path.Combine(Path.GetTempPath(), "language-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
        CultureInfo culture = CultureInfo.CurrentUICulture;
        SelectedLanguage language = null;
        Engine.SceneBuilder = name =>
        {
            var go = new GameObject("SceneManagement");
            language = go.AddComponent<SelectedLanguage>();
            var scenes = go.AddComponent<NinjaSceneManagement>();
            SceneWiring.Set(scenes, "selectedLanguage", language);
        };
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            Engine.Boot("gameStart");
            Assert.Equal(SelectedLanguage.Language.None, language.CheckLanguage());
            Engine.Step(0.1f, "");
            Assert.Equal("loadScene_French", SceneManager.GetActiveScene().name);
            Engine.Step(0.1f, "");
            Assert.Equal("fightScene_French", SceneManager.GetActiveScene().name);
            Assert.Equal(SelectedLanguage.Language.French, language.GameLanguage);
            Engine.Step(0.1f, "");
            Assert.Equal(SelectedLanguage.Language.French, language.CheckLanguage());

            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            Engine.Boot("gameStart");
            Assert.Equal(SelectedLanguage.Language.French, language.GameLanguage);
            Engine.Step(0.1f, "");
            Assert.Equal("loadScene_French", SceneManager.GetActiveScene().name);
            Assert.Empty(Engine.Errors);
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }
}
