/*
 * Stores progress in PlayerPrefs: the three colour power counts, the stage being played, and a
 * comma-separated list of cleared stage ids. Only PutClearStageIdList calls PlayerPrefs.Save; the
 * other setters leave saving to PlayerPrefs itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public static class PlayData {
    const string PlayingStageId = "PlayingStageId";
    const string ClearIdList = "ClearIdList";
    const string KeyRed = "RED";
    const string KeyGreen = "Green";
    const string KeyBlue = "Blue";
    public static void PutPlayData(Dictionary<GameManager.PowerType, int> dictioanry)
    {
        // The dictionary must hold RED, GREEN and BLUE; a missing key throws KeyNotFoundException
        // before the later keys are written.
        PlayerPrefs.SetInt(KeyRed, dictioanry[GameManager.PowerType.RED]);
        PlayerPrefs.SetInt(KeyGreen, dictioanry[GameManager.PowerType.GREEN]);
        PlayerPrefs.SetInt(KeyBlue, dictioanry[GameManager.PowerType.BLUE]);
    }

    public static Dictionary<GameManager.PowerType, int> GetPlayData()
    {
        Dictionary<GameManager.PowerType, int> dictionary = new Dictionary<GameManager.PowerType, int>();
        // Keys that were never written read as 0.
        dictionary.Add(GameManager.PowerType.RED, PlayerPrefs.GetInt(KeyRed, 0));
        dictionary.Add(GameManager.PowerType.GREEN, PlayerPrefs.GetInt(KeyGreen, 0));
        dictionary.Add(GameManager.PowerType.BLUE, PlayerPrefs.GetInt(KeyBlue, 0));
        return dictionary;
    }

    public static void PutPlayingStageId(int stageId)
    {
        PlayerPrefs.SetInt(PlayingStageId, stageId);
    }

    public static int GetPlayingStageId()
    {
        // Falls back to stage 1 when nothing has been stored.
        return PlayerPrefs.GetInt(PlayingStageId, 1);
    }

    public static void PutClearStageId(int stageId)
    {
        // Read, append, de-duplicate, write back: with "1,3" stored, adding 3 gives 1,3,3 and then
        // "1,3" again.
        var clearStageIdList = GetClearStageIdList();
        clearStageIdList.Add(stageId);
        PutClearStageIdList(clearStageIdList.Distinct());
    }

    static void PutClearStageIdList(IEnumerable<int> clearIds)
    {
        var idString = string.Join(",", clearIds.Select(it => it.ToString()).ToArray());
        PlayerPrefs.SetString(ClearIdList, idString);
        PlayerPrefs.Save();
    }

    public static List<int> GetClearStageIdList()
    {

        if (PlayerPrefs.HasKey(ClearIdList))
        {
            var idString = PlayerPrefs.GetString(ClearIdList);
            return idString.Split(',').Select(int.Parse).ToList();
        }
        return new List<int>();
    }
}
