/*
 * Holds one mission's definition and progress. The constructor stores values that stay fixed
 * afterwards, plus CurrTarget, Completed and GpId, which callers can still change. At construction
 * the mission type is mapped once to a CheckType through ReturnCheckType, and progress starts at
 * zero.
 */
using UnityEngine;

public class MissionDataInfo
{
    private int id;
    public int ID { get { return id; } }

    private string keyword;
    public string Keyword { get { return keyword; } }

    private int difficulty;
    public int Difficulty { get { return difficulty; } }

    private MissionsManager.MissionType missionType;
    public MissionsManager.MissionType MissionType { get { return missionType; } }

    private MissionsManager.CheckType checkType;
    public MissionsManager.CheckType CheckType { get { return checkType; } }

    /// <summary>
    /// Progress toward Target. The constructor sets it to 0 even when _completed is true, so a
    /// completed mission still starts with CurrTarget 0.
    /// </summary>
    private int currTarget;
    public int CurrTarget { get { return currTarget; } set { currTarget = value; } }

    private int target;
    public int Target { get { return target; } }

    /// <summary>
    /// Kept as the raw string given to the constructor and not converted to an enum here.
    /// </summary>
    private string itemEnum;
    public string Item { get { return itemEnum; } }

    private string title;
    public string Title { get { return title; } }

    private string description;
    public string Description { get { return description; } }

    private bool completed;
    public bool Completed { get { return completed; } set { completed = value; } }

    private string gpId;
    public string GpId { get { return gpId; } set { gpId = value; } }

    public MissionDataInfo(int _id, string _keyword, int _difficulty, int _target, MissionsManager.MissionType _type, string _itemEnum, string _title, string _description, bool _completed, string _gpId)
    {
        id = _id;
        keyword = _keyword;
        difficulty = _difficulty;
        target = _target;
        missionType = _type;
        itemEnum = _itemEnum;
        title = _title;
        description = _description;
        completed = _completed;
        gpId = _gpId;

        // Computed once from _type; CheckType has no setter, so it stays consistent with
        // MissionType for the life of the object.
        checkType = ReturnCheckType(_type);
        CurrTarget = 0;
    }

    /// <summary>
    /// Several mission types share one check type. For example, Round, Level, Attack and
    /// DefeatNinja all give RoundEnd, while WordList, Store, Upgrade, Character, Accessory and
    /// Arena all give Store.
    /// </summary>
    private MissionsManager.CheckType ReturnCheckType(MissionsManager.MissionType _type)
    {
        switch(_type)
        {
            case MissionsManager.MissionType.Round:
            case MissionsManager.MissionType.Level:
            case MissionsManager.MissionType.Attack:
            case MissionsManager.MissionType.DefeatNinja:
                return MissionsManager.CheckType.RoundEnd;

            case MissionsManager.MissionType.WordList:
            case MissionsManager.MissionType.Store:
            case MissionsManager.MissionType.Upgrade:
            case MissionsManager.MissionType.Character:
            case MissionsManager.MissionType.Accessory:
            case MissionsManager.MissionType.Arena:
                return MissionsManager.CheckType.Store;

            case MissionsManager.MissionType.CoinTotal:
                return MissionsManager.CheckType.Coins;

            case MissionsManager.MissionType.Brag:
                return MissionsManager.CheckType.Share;

            case MissionsManager.MissionType.Navigation:
                return MissionsManager.CheckType.Navigation;

            case MissionsManager.MissionType.NinjaStar:
                return MissionsManager.CheckType.NinjaStar;
        }

        // A type with no case reaches this point. It is logged by name and gets CheckType.None
        // instead of an exception.
        Debug.Log("MissionDataInfo:: Did you forget to add a mission type or type it wrong into MissionsList1.txt for item with type: " + _type.ToString());
        return MissionsManager.CheckType.None;
    }
}
