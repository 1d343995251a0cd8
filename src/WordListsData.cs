/*
 * Serializable record of how many times each of seventeen word-list categories has been used, with
 * one public int counter per category. The constructor with arguments sets every counter from a
 * positional argument. The parameterless constructor starts every category at zero. Adding or
 * removing a category means changing the field list and both constructors together.
 */
using UnityEngine;

[System.Serializable]
public class WordListsData 
{
    public int General1_TimesUsed;
    public int PopCulture_TimesUsed;
    public int Sports_TimesUsed;
    public int FoodDrink_TimesUsed;
    public int WorldTour_TimesUsed;
    public int School_TimesUsed;
    public int Books_TimesUsed;
    public int Technology_TimesUsed;
    public int Science_TimesUsed;
    public int VideoGames_TimesUsed;
    public int TVShows_TimesUsed;
    public int Movies_TimesUsed;
    public int Music_TimesUsed;
    public int Cartoons_TimesUsed;
    public int ComicBooks_TimesUsed;
    public int Comedy_TimesUsed;
    public int SciFi_TimesUsed;


    /// <summary>
    /// The seventeen int parameters follow the field declaration order exactly. Because they share
    /// one type, a misordered call is not caught by the compiler, and named arguments make the
    /// mapping explicit.
    /// </summary>
    public WordListsData(int general1_TimesUsed, int popCulture_TimesUsed, int sports_TimesUsed, int foodDrink_TimesUsed, int worldTour_TimesUsed, int school_TimesUsed, int books_TimesUsed, int technology_TimesUsed, int science_TimesUsed, int videoGames_TimesUsed, int tVShows_TimesUsed, int movies_TimesUsed, int music_TimesUsed, int cartoons_TimesUsed, int comicBooks_TimesUsed, int comedy_TimesUsed, int sciFi_TimesUsed)
    {
        General1_TimesUsed = general1_TimesUsed;
        PopCulture_TimesUsed = popCulture_TimesUsed;
        Sports_TimesUsed = sports_TimesUsed;
        FoodDrink_TimesUsed = foodDrink_TimesUsed;
        WorldTour_TimesUsed = worldTour_TimesUsed;
        School_TimesUsed = school_TimesUsed;
        Books_TimesUsed = books_TimesUsed;
        Technology_TimesUsed = technology_TimesUsed;
        Science_TimesUsed = science_TimesUsed;
        VideoGames_TimesUsed = videoGames_TimesUsed;
        TVShows_TimesUsed = tVShows_TimesUsed;
        Movies_TimesUsed = movies_TimesUsed;
        Music_TimesUsed = music_TimesUsed;
        Cartoons_TimesUsed = cartoons_TimesUsed;
        ComicBooks_TimesUsed = comicBooks_TimesUsed;
        Comedy_TimesUsed = comedy_TimesUsed;
        SciFi_TimesUsed = sciFi_TimesUsed;
    }

    /// <summary>
    /// Sets every counter to zero, which is also the C# default for int fields.
    /// </summary>
    public WordListsData()
    {
        General1_TimesUsed = 0;
        PopCulture_TimesUsed = 0;
        Sports_TimesUsed = 0;
        FoodDrink_TimesUsed = 0;
        WorldTour_TimesUsed = 0;
        School_TimesUsed = 0;
        Books_TimesUsed = 0;
        Technology_TimesUsed = 0;
        Science_TimesUsed = 0;
        VideoGames_TimesUsed = 0;
        TVShows_TimesUsed = 0;
        Movies_TimesUsed = 0;
        Music_TimesUsed = 0;
        Cartoons_TimesUsed = 0;
        ComicBooks_TimesUsed = 0;
        Comedy_TimesUsed = 0;
        SciFi_TimesUsed = 0;
    }
}
