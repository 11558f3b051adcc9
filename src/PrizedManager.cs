/*
 * Grants numbered prizes to a vehicle when its play counters or conditions reach thresholds, and
 * maps prize ids to localized titles. Each grant method first finds a vehicle id. It then loads
 * that vehicle's list of held ids from the PlayerPrefs key "Key"+id and, for counters, a
 * string-to-int dictionary from "Key"+id+"Dic". When a threshold is met it shows the prize with
 * UIManager.SetPrized, sends it with ApiPrizedManager.SendPrizedRequest, appends the id and saves.
 * The two shared fields are reloaded at the start of each method that uses them, so nothing
 * carries between calls. Separately, Update shows the prized sprite when PrizedChargeList is
 * non-empty and the panel flag is raised.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Localization;
using UnityEngine;
using Random = UnityEngine.Random;

public class PrizedManager : SingletonMonoBehaviour<PrizedManager>
{
    /// <summary>
    /// Holds the prize ids held by whichever vehicle the last method loaded. It is serialized for
    /// the inspector, but every method here that reads it first overwrites it from PlayerPrefs.
    /// </summary>
    [SerializeField]
    private List<int> _prizedList;
    /// <summary>
    /// Counter dictionary loaded from the "Dic" key. Each kind of counter has its own string key,
    /// such as barrageCount, AIMoveCount or Challenger. A stored value of zero takes the same path
    /// as a missing key.
    /// </summary>
    Dictionary<string, int> _mobilmoDic;
    /// <summary>
    /// Only its count is read here: any entry lets Update draw the prized sprite.
    /// </summary>
    public List<int> PrizedChargeList = new List<int>();

    void Update()
    {
        // Runs every frame. IsDisp is cleared right after DisplaySprite, so the sprite is drawn
        // once each time IsDisp is set true, not on every frame while the list holds entries.
        if (PrizedChargeList.Count != 0 && UIManager.Instance.prized.IsDisp == true)
        {
            UIManager.Instance.prized.DisplaySprite();
            UIManager.Instance.prized.IsDisp = false;
        }
    }

    /// <summary>
    /// Maps a prize id to its full localized title, and several ids share one title: 1 to 3 all use
    /// P000_ID_01, and 48 and 75 both use P000_ID_17. Ids with no case, such as 0, 14 to 16 or 39,
    /// return String.Empty, so callers get an empty label instead of an exception.
    /// </summary>
    public string GetPrizedString(int prizedId)
    {
        switch (prizedId)
        {
            case 1:
            case 2:
            case 3:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_01).Content;
            case 4:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_02).Content;
            case 5:
            case 6:
            case 7:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_03).Content;
            case 8:
            case 9:
            case 10:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_04).Content;
            case 11:
            case 12:
            case 13:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_05).Content;
            case 17:
            case 18:
            case 19:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_06).Content;
            case 20:
            case 21:
            case 22:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_07).Content;
            case 23:
            case 24:
            case 25:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_08).Content;
            case 26:
            case 27:
            case 28:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_09).Content;
            case 29:
            case 30:
            case 31:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_10).Content;
            case 32:
            case 33:
            case 34:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_11).Content;
            case 35:
            case 36:
            case 37:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_12).Content;
            case 38:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_13).Content;
            case 41:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_14).Content;
            case 44:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_15).Content;
            case 47:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_16).Content;
            case 48:
            case 75:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_17).Content;
            case 49:
            case 61:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_18).Content;
            case 79:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_19).Content;
            default:
                return String.Empty;
        }
    }

    /// <summary>
    /// Uses the same id grouping as GetPrizedString but reads the _Min variant of each key. The two
    /// switches must be changed together when an id is added or regrouped.
    /// </summary>
    public string GetPrizedStringMin(int prizedId)
    {
        switch (prizedId)
        {
            case 1:
            case 2:
            case 3:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_01_Min).Content;
            case 4:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_02_Min).Content;
            case 5:
            case 6:
            case 7:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_03_Min).Content;
            case 8:
            case 9:
            case 10:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_04_Min).Content;
            case 11:
            case 12:
            case 13:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_05_Min).Content;
            case 17:
            case 18:
            case 19:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_06_Min).Content;
            case 20:
            case 21:
            case 22:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_07_Min).Content;
            case 23:
            case 24:
            case 25:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_08_Min).Content;
            case 26:
            case 27:
            case 28:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_09_Min).Content;
            case 29:
            case 30:
            case 31:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_10_Min).Content;
            case 32:
            case 33:
            case 34:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_11_Min).Content;
            case 35:
            case 36:
            case 37:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_12_Min).Content;
            case 38:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_13_Min).Content;
            case 41:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_14_Min).Content;
            case 44:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_15_Min).Content;
            case 47:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_16_Min).Content;
            case 48:
            case 75:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_17_Min).Content;
            case 49:
            case 61:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_18_Min).Content;
            case 79:
                return LocalizeManager.Instance.GetLocalizeTextContents(LocalizeKey.P000_ID_19_Min).Content;
            default:
                return String.Empty;
        }
    }

    /// <summary>
    /// Adds one to barrageCount for the current player vehicle and grants 34, 33 and 32 when the
    /// count reaches 100, 1000 and 10000. The nested checks pick the tier from the value before the
    /// increment: a stored 99 becomes 100 and grants 34, and a stored 999 becomes 1000 and grants
    /// 33. From a stored 10000 on nothing runs, so counting stops and each prize comes only on the
    /// call that crosses its threshold.
    /// </summary>
    public void getBarragePhDPrized()
    {
        var mobilmoId = PlayerMobilmoManager.Instance.m_MobilmoObj.GetComponent<Mobilmo>().mobilmoId;
        var prizedkey = "Key" + mobilmoId;
        var dickey = prizedkey + "Dic";
        int _count = 0;
        _mobilmoDic = PlayerPrefsUtility.LoadDict<string, int>(dickey);
        _prizedList = PlayerPrefsUtility.LoadList<int>(prizedkey);

        if (_mobilmoDic.ContainsKey("barrageCount"))
        {
            _count = _mobilmoDic["barrageCount"];
        }

        if (_count < 10000)
        {
            if (_count < 1000)
            {
                if (_count < 100)
                {
                    if (_count == 0)
                    {
                        _mobilmoDic.Add("barrageCount", 0);
                    }

                    _count = _count + 1;
                    if (_count >= 100)
                    {
                        UIManager.Instance.SetPrized(34);
                        ApiPrizedManager.Instance.SendPrizedRequest(34, mobilmoId);
                        _prizedList.Add(34);
                        PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
                    }
                    // The counter is saved on every call, whether or not a prize was granted, so
                    // progress carries over between sessions.
                    _mobilmoDic["barrageCount"] = _count;
                    PlayerPrefsUtility.SaveDict<string, int>(dickey, _mobilmoDic);
                    return;
                }
                _count = _count + 1;
                if (_count >= 1000)
                {
                    UIManager.Instance.SetPrized(33);
                    ApiPrizedManager.Instance.SendPrizedRequest(33, mobilmoId);
                    _prizedList.Add(33);
                    PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
                }
                _mobilmoDic["barrageCount"] = _count;
                PlayerPrefsUtility.SaveDict<string, int>(dickey, _mobilmoDic);
                return;
            }
            _count = _count + 1;
            if (_count >= 10000)
            {
                UIManager.Instance.SetPrized(32);
                ApiPrizedManager.Instance.SendPrizedRequest(32, mobilmoId);
                _prizedList.Add(32);
                PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
            }
            _mobilmoDic["barrageCount"] = _count;
            PlayerPrefsUtility.SaveDict<string, int>(dickey, _mobilmoDic);
        }
    }
    /// <summary>
    /// Records recMobId in the vehicle's "BackPack" list of distinct ids. It grants 7, 6 and 5 when
    /// that list reaches exactly 10, 50 and 100 entries.
    /// </summary>
    public void getBackPackPrized(int recMobId)
    {
        var mobilmoId = PlayerMobilmoManager.Instance.m_MobilmoObj.GetComponent<Mobilmo>().mobilmoId;
        var prizedkey = "Key" + mobilmoId;
        var dickey = prizedkey + "Dic";
        _prizedList = PlayerPrefsUtility.LoadList<int>(prizedkey);
        List<int> _mobilmoList = PlayerPrefsUtility.LoadList<int>(prizedkey + "BackPack");
        // A repeated id returns before the switch, so the list grows by one only for new ids and
        // each exact count in the switch is reached once.
        if (_mobilmoList.IndexOf(recMobId) == -1)
        {
            _mobilmoList.Add(recMobId);
            PlayerPrefsUtility.SaveList<int>(prizedkey + "BackPack", _mobilmoList);
        }
        else
        {
            return;
        }

        switch (_mobilmoList.Count)
        {
            case 10:
                UIManager.Instance.SetPrized(7);
                ApiPrizedManager.Instance.SendPrizedRequest(7, mobilmoId);
                _prizedList.Add(7);
                PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
                break;
            case 50:
                UIManager.Instance.SetPrized(6);
                ApiPrizedManager.Instance.SendPrizedRequest(6, mobilmoId);
                _prizedList.Add(6);
                PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
                break;
            case 100:
                UIManager.Instance.SetPrized(5);
                ApiPrizedManager.Instance.SendPrizedRequest(5, mobilmoId);
                _prizedList.Add(5);
                PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
                break;
            default:
                break;

        }
    }

    /// <summary>
    /// Grants one of three prizes by how many parts the vehicle with the given id has: 15 or more
    /// gives 1, 10 to 14 gives 2, 5 to 9 gives 3, and fewer than 5 gives nothing.
    /// PartsCollectorCount is set to 1 on the grant, so only the first qualifying call per vehicle
    /// grants. A vehicle that first qualifies with 7 parts gets 3 and never later gets 2 or 1.
    /// </summary>
    public void getPartsCollectorPrized(int id, int partsCount)
    {
        var prizedkey = "Key" + id;
        var dickey = prizedkey + "Dic";
        int _count = 0;
        _mobilmoDic = PlayerPrefsUtility.LoadDict<string, int>(dickey);
        _prizedList = PlayerPrefsUtility.LoadList<int>(prizedkey);

        if (_mobilmoDic.ContainsKey("PartsCollectorCount"))
        {
            _count = _mobilmoDic["PartsCollectorCount"];
        }

        // Tutorial calls return after loading but before anything is granted or saved, so parts
        // placed during the tutorial leave the counter untouched.
        if (TutorialManager.Instance.m_bIsTutorial)
        {
            return;
        }

        if (partsCount >= 5 && _count == 0)
        {
            _mobilmoDic.Add("PartsCollectorCount", 0);
            _count = _count + 1;
            if (partsCount >= 10)
            {
                if (partsCount >= 15)
                {
                    UIManager.Instance.SetPrized(1);
                    ApiPrizedManager.Instance.SendPrizedRequest(1, id);
                    _prizedList.Add(1);
                    PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
                    _mobilmoDic["PartsCollectorCount"] = _count;
                    PlayerPrefsUtility.SaveDict<string, int>(dickey, _mobilmoDic);
                    return;
                }

                UIManager.Instance.SetPrized(2);
                ApiPrizedManager.Instance.SendPrizedRequest(2, id);
                _prizedList.Add(2);
                PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
                _mobilmoDic["PartsCollectorCount"] = _count;
                PlayerPrefsUtility.SaveDict<string, int>(dickey, _mobilmoDic);
                return;
            }

            UIManager.Instance.SetPrized(3);
            ApiPrizedManager.Instance.SendPrizedRequest(3, id);
            _prizedList.Add(3);
            PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
            _mobilmoDic["PartsCollectorCount"] = _count;
            PlayerPrefsUtility.SaveDict<string, int>(dickey, _mobilmoDic);
        }
    }

    /// <summary>
    /// One-time grant of 48 for the given vehicle id. NarcissistCount becoming 1 is the guard that
    /// stops later calls from granting again.
    /// </summary>
    public void getNarcissistPrized(int id)
    {
        var prizedkey = "Key" + id;
        var dickey = prizedkey + "Dic";
        int _count = 0;
        _mobilmoDic = PlayerPrefsUtility.LoadDict<string, int>(dickey);
        _prizedList = PlayerPrefsUtility.LoadList<int>(prizedkey);

        if (_mobilmoDic.ContainsKey("NarcissistCount"))
        {
            _count = _mobilmoDic["NarcissistCount"];
        }

        if (_count == 0)
        {
            _mobilmoDic.Add("NarcissistCount", 0);
            _count = _count + 1;
            UIManager.Instance.SetPrized(48);
            ApiPrizedManager.Instance.SendPrizedRequest(48, id);
            _prizedList.Add(48);
            PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
            _mobilmoDic["NarcissistCount"] = _count;
            PlayerPrefsUtility.SaveDict<string, int>(dickey, _mobilmoDic);
            return;
        }

    }

    /// <summary>
    /// One-time grant of 49 to the current player vehicle, guarded by OrnamentCount in the same way
    /// as getNarcissistPrized.
    /// </summary>
    public void getOrnamentPrized()
    {
        var mobilmoId = PlayerMobilmoManager.Instance.m_MobilmoObj.GetComponent<Mobilmo>().mobilmoId;
        Debug.Log("                " + mobilmoId);
        var prizedkey = "Key" + mobilmoId;
        var dickey = prizedkey + "Dic";
        int _count = 0;
        _mobilmoDic = PlayerPrefsUtility.LoadDict<string, int>(dickey);
        _prizedList = PlayerPrefsUtility.LoadList<int>(prizedkey);

        if (_mobilmoDic.ContainsKey("OrnamentCount"))
        {
            _count = _mobilmoDic["OrnamentCount"];
        }

        if (_count == 0)
        {
            _mobilmoDic.Add("OrnamentCount", 0);
            _count = _count + 1;
            UIManager.Instance.SetPrized(49);
            ApiPrizedManager.Instance.SendPrizedRequest(49, mobilmoId);
            _prizedList.Add(49);
            PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
            _mobilmoDic["OrnamentCount"] = _count;
            PlayerPrefsUtility.SaveDict<string, int>(dickey, _mobilmoDic);
            return;
        }
    }

    /// <summary>
    /// Counts AI moves for the player vehicle. The first call grants 13 and sets the count to 1,
    /// the call that raises it to 5 grants 12, and the call that raises it to 10 grants 11. From 10
    /// on the method changes nothing.
    /// </summary>
    public void getAIPrized()
    {
        var mobilmoId = PlayerMobilmoManager.Instance.m_MobilmoObj.GetComponent<Mobilmo>().mobilmoId;
        var prizedkey = "Key" + mobilmoId;
        var dickey = prizedkey + "Dic";
        int _count = 0;
        _mobilmoDic = PlayerPrefsUtility.LoadDict<string, int>(dickey);
        _prizedList = PlayerPrefsUtility.LoadList<int>(prizedkey);

        if (_mobilmoDic.ContainsKey("AIMoveCount"))
        {
            _count = _mobilmoDic["AIMoveCount"];
        }

        if (_count < 10)
        {
            if (_count < 5)
            {
                if (_count < 1)
                {
                    _mobilmoDic.Add("AIMoveCount", 0);
                    _count = _count + 1;
                    UIManager.Instance.SetPrized(13);
                    ApiPrizedManager.Instance.SendPrizedRequest(13, mobilmoId);
                    _prizedList.Add(13);
                    PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
                    _mobilmoDic["AIMoveCount"] = _count;
                    PlayerPrefsUtility.SaveDict<string, int>(dickey, _mobilmoDic);
                    return;
                }

                _count = _count + 1;
                if (_count >= 5)
                {
                    UIManager.Instance.SetPrized(12);
                    ApiPrizedManager.Instance.SendPrizedRequest(12, mobilmoId);
                    _prizedList.Add(12);
                    PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
                }
                _mobilmoDic["AIMoveCount"] = _count;
                PlayerPrefsUtility.SaveDict<string, int>(dickey, _mobilmoDic);
                return;
            }
            _count = _count + 1;
            if (_count >= 10)
            {
                UIManager.Instance.SetPrized(11);
                ApiPrizedManager.Instance.SendPrizedRequest(11, mobilmoId);
                _prizedList.Add(11);
                PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
            }
            _mobilmoDic["AIMoveCount"] = _count;
            PlayerPrefsUtility.SaveDict<string, int>(dickey, _mobilmoDic);
        }
    }

    /// <summary>
    /// Reads the world vehicle rather than the player one. Each call moves EventChampCount one
    /// step, granting 10, then 9, then 8; from a count of 3 on the switch does nothing.
    /// </summary>
    public void getEventChampPrized(int prizedMasterId)
    {
        var mobilmoId = MobilmoManager.Instance.worldMobilmoObj.GetComponent<Mobilmo>().mobilmoId;

        var prizedkey = "Key" + mobilmoId;
        var dickey = prizedkey + "Dic";
        int _count = 0;
        _prizedList = PlayerPrefsUtility.LoadList<int>(prizedkey);
        _mobilmoDic = PlayerPrefsUtility.LoadDict<string, int>(dickey);

        if (_mobilmoDic.ContainsKey("EventChampCount"))
        {
            _count = _mobilmoDic["EventChampCount"];
        }

        switch (_count)
        {
            case 0:
                _mobilmoDic.Add("EventChampCount", 0);
                _count = _count + 1;
                UIManager.Instance.SetPrized(10);
                ApiPrizedManager.Instance.SendPrizedRequest(10, mobilmoId);
                _prizedList.Add(10);
                PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
                _mobilmoDic["EventChampCount"] = _count;
                PlayerPrefsUtility.SaveDict<string, int>(dickey, _mobilmoDic);
                break;
            case 1:
                _count = _count + 1;
                UIManager.Instance.SetPrized(9);
                ApiPrizedManager.Instance.SendPrizedRequest(9, mobilmoId);
                _prizedList.Add(9);
                PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
                _mobilmoDic["EventChampCount"] = _count;
                PlayerPrefsUtility.SaveDict<string, int>(dickey, _mobilmoDic);
                break;
            case 2:
                _count = _count + 1;
                UIManager.Instance.SetPrized(8);
                ApiPrizedManager.Instance.SendPrizedRequest(8, mobilmoId);
                _prizedList.Add(8);
                PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
                _mobilmoDic["EventChampCount"] = _count;
                PlayerPrefsUtility.SaveDict<string, int>(dickey, _mobilmoDic);
                break;
            default:
                break;
        }
        // Runs on every call, after the switch. The caller's prize is shown even when no counter
        // prize was granted, and after the counter prize when one was.
        UIManager.Instance.SetPrized(prizedMasterId);
    }

    /// <summary>
    /// Grants one tier of prizednum by the reaction count for the my-page vehicle, and returns at
    /// once when no vehicle is current. Below 10 nothing happens; 10 to 49 grants prizednum, 50 to
    /// 99 grants prizednum-1, and 100 or more grants prizednum-2. For prizednum 31 and count 60 the
    /// id is 30. Only the highest tier reached is checked, so a first call with count 120 grants
    /// just the -2 id.
    /// </summary>
    public void getReactionPrized(List<int> _prizeList, int count, int prizednum)
    {
        var mobilmoId = 0;
        if (MyPageManager.Instance.CurrentMobility != null)
        {
            mobilmoId = MyPageManager.Instance.CurrentMobility.GetComponent<Mobilmo>().mobilmoId;
        }
        else
        {
            return;
        }
        var prizedkey = "Key" + mobilmoId;
        _prizedList = PlayerPrefsUtility.LoadList<int>(prizedkey);

        if (count >= 10)
        {
            if (count >= 50)
            {
                if (count >= 100)
                {
                    prizednum = prizednum - 2;
                    // Each tier is skipped if this vehicle's list already holds its id.
                    if (_prizedList.IndexOf(prizednum) == -1)
                    {
                        UIManager.Instance.SetPrized(prizednum);
                        ApiPrizedManager.Instance.SendPrizedRequest(prizednum, mobilmoId);
                        // Along with the grant, the medal count on the my-page contents is raised
                        // by one, which only this method and no other grant path does.
                        MyPageManager.Instance.Contents.SetMedalCountPlus();
                        _prizedList.Add(prizednum);
                        PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
                    }
                    return;
                }
                prizednum = prizednum - 1;
                if (_prizedList.IndexOf(prizednum) == -1)
                {
                    UIManager.Instance.SetPrized(prizednum);
                    ApiPrizedManager.Instance.SendPrizedRequest(prizednum, mobilmoId);
                    MyPageManager.Instance.Contents.SetMedalCountPlus();
                    _prizedList.Add(prizednum);
                    PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
                }
                return;
            }
            if (_prizedList.IndexOf(prizednum) == -1)
            {
                UIManager.Instance.SetPrized(prizednum);
                ApiPrizedManager.Instance.SendPrizedRequest(prizednum, mobilmoId);
                MyPageManager.Instance.Contents.SetMedalCountPlus();
                _prizedList.Add(prizednum);
                PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
            }
            return;
        }
    }

    /// <summary>
    /// Counts challenges for the world vehicle and grants 37, 36 and 35 on the calls that bring
    /// Challenger to 5, 10 and 30. For example, a stored 9 becomes 10 and grants 36. From 30 on the
    /// count is no longer changed or saved.
    /// </summary>
    public void getChallengerPrized()
    {
        var mobilmoId = MobilmoManager.Instance.worldMobilmoObj.GetComponent<Mobilmo>().mobilmoId;
        var prizedkey = "Key" + mobilmoId;
        var dickey = prizedkey + "Dic";
        _prizedList = PlayerPrefsUtility.LoadList<int>(prizedkey);
        int _count = 0;
        _mobilmoDic = PlayerPrefsUtility.LoadDict<string, int>(dickey);

        if (_mobilmoDic.ContainsKey("Challenger"))
        {
            _count = _mobilmoDic["Challenger"];
        }

        if (_count < 30)
        {
            if (_count < 10)
            {
                if (_count < 5)
                {
                    if (_count == 0)
                    {
                        _mobilmoDic.Add("Challenger", 0);
                    }

                    _count = _count + 1;
                    if (_count >= 5)
                    {
                        UIManager.Instance.SetPrized(37);
                        ApiPrizedManager.Instance.SendPrizedRequest(37, mobilmoId);
                        _prizedList.Add(37);
                        PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
                    }
                    _mobilmoDic["Challenger"] = _count;
                    PlayerPrefsUtility.SaveDict<string, int>(dickey, _mobilmoDic);
                }
                else
                {
                    _count = _count + 1;
                    if (_count >= 10)
                    {
                        UIManager.Instance.SetPrized(36);
                        ApiPrizedManager.Instance.SendPrizedRequest(36, mobilmoId);
                        _prizedList.Add(36);
                        PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
                    }
                    _mobilmoDic["Challenger"] = _count;
                    PlayerPrefsUtility.SaveDict<string, int>(dickey, _mobilmoDic);
                }
            }
            else
            {
                _count++;
                if (_count >= 30)
                {
                    UIManager.Instance.SetPrized(35);
                    ApiPrizedManager.Instance.SendPrizedRequest(35, mobilmoId);
                    _prizedList.Add(35);
                    PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
                }
                _mobilmoDic["Challenger"] = _count;
                PlayerPrefsUtility.SaveDict<string, int>(dickey, _mobilmoDic);
            }
        }
    }

    public void getPlacePrized()
    {
        var mobilmoId = MobilmoManager.Instance.worldMobilmoObj.GetComponent<Mobilmo>().mobilmoId;
        var prizedkey = "Key" + mobilmoId;
        _prizedList = PlayerPrefsUtility.LoadList<int>(prizedkey);

        // The guard is the presence of 47 in the held list rather than a counter, so 47 is granted
        // to a world vehicle only once.
        if (_prizedList.Count == 0 || _prizedList.IndexOf(47) == -1)
        {
            _prizedList.Add(47);
            PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
            UIManager.Instance.SetPrized(47);
            ApiPrizedManager.Instance.SendPrizedRequest(47, mobilmoId);
        }
    }
    public void getMasterPrized(int prizedNum)
    {
        var mobilmoId = 0;
        if (MyPageManager.Instance.CurrentMobility != null)
        {
            mobilmoId = MyPageManager.Instance.CurrentMobility.GetComponent<Mobilmo>().mobilmoId;
        }
        else
        {
            return;
        }
        var prizedkey = "Key" + mobilmoId;
        _prizedList = PlayerPrefsUtility.LoadList<int>(prizedkey);

        // Grants 79 once for the my-page vehicle, on the first call where prizedNum is 20 or more.
        if (_prizedList.IndexOf(79) == -1 && prizedNum >= 20)
        {
            _prizedList.Add(79);
            PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
            UIManager.Instance.SetPrized(79);
            ApiPrizedManager.Instance.SendPrizedRequest(79, mobilmoId);
        }
    }
    /// <summary>
    /// フィーバー多い順
    /// </summary>
    public void getFeverPrized()
    {
        var mobilmoId = 0;
        // Without a world vehicle the method returns before loading or granting anything.
        if (MobilmoManager.Instance.worldMobilmoObj != null)
        {
            mobilmoId = MobilmoManager.Instance.worldMobilmoObj.GetComponent<Mobilmo>().mobilmoId;
        }
        else
        {
            return;
        }
        var prizedkey = "Key" + mobilmoId;
        _prizedList = PlayerPrefsUtility.LoadList<int>(prizedkey);
        //フィーバー数順に獲得
        for(int i = 19;i > 1; i --)
        {
            // Runs for i = 19 down to 2, which is 18 iterations. Each pass appends, saves, shows
            // and sends one id that the list doesn't hold yet.
            Debug.Log(i);
            // Ids already held are skipped, so calling again after a full run grants nothing new.
            // Because the list is saved inside the loop, a run cut short still keeps the ids added
            // so far.
            if (_prizedList.IndexOf(i) == -1)
            {
                _prizedList.Add(i);
                PlayerPrefsUtility.SaveList<int>(prizedkey, _prizedList);
                UIManager.Instance.SetPrized(i);
                ApiPrizedManager.Instance.SendPrizedRequest(i, mobilmoId);
            }
        }
    }
}
