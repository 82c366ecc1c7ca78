// Stand-in for the Steam client (Steamworks.NET) and its stats servers, which can't run here: stats and
// achievements live in memory, a local copy and the server's, and the callbacks answer at once. Every call
// does nothing while no SteamManager is awake.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Steamworks
{
  public enum EResult { k_EResultOK = 1, k_EResultInvalidParam = 8 }

  public struct CGameID
  {
    private readonly ulong _id;

    public CGameID(uint appID)
    {
      _id = appID;
    }

    public static explicit operator ulong(CGameID gameID) => gameID._id;
  }

  public struct UserStatsReceived_t
  {
    public ulong m_nGameID;
    public EResult m_eResult;
  }

  public struct UserStatsStored_t
  {
    public ulong m_nGameID;
    public EResult m_eResult;
  }

  public struct UserAchievementStored_t
  {
    public ulong m_nGameID;
    public string m_rgchAchievementName;
    public uint m_nCurProgress;
    public uint m_nMaxProgress;
  }

  public struct GameOverlayActivated_t { }

  public class Callback<T>
  {
    private static readonly List<Action<T>> _handlers = new List<Action<T>>();

    public static Callback<T> Create(Action<T> handler)
    {
      _handlers.Add(handler);
      return new Callback<T>();
    }

    internal static void Dispatch(T value)
    {
      foreach (Action<T> handler in _handlers.ToList())
      {
        handler(value);
      }
    }
  }

  public static class SteamUtils
  {
    public static uint GetAppID() => 480;
  }

  public static class SteamUserStats
  {
    private static Dictionary<string, int> _stats = new Dictionary<string, int>();
    private static HashSet<string> _achievements = new HashSet<string>();
    private static readonly Dictionary<string, int> _serverStats = new Dictionary<string, int>();
    private static readonly HashSet<string> _serverAchievements = new HashSet<string>();

    public static bool GetStat(string name, out int data)
    {
      data = 0;
      return SteamManager.Initialized && _stats.TryGetValue(name, out data);
    }

    public static bool SetStat(string name, int data)
    {
      if (SteamManager.Initialized)
      {
        _stats[name] = data;
      }

      return SteamManager.Initialized;
    }

    public static bool GetAchievement(string name, out bool achieved)
    {
      achieved = SteamManager.Initialized && _achievements.Contains(name);
      return SteamManager.Initialized;
    }

    public static bool SetAchievement(string name)
    {
      if (SteamManager.Initialized)
      {
        _achievements.Add(name);
      }

      return SteamManager.Initialized;
    }

    /// <summary>
    /// Sends the local copy to the server. Stats only grow: a lower value is refused, reverted to the
    /// server's and answered with k_EResultInvalidParam.
    /// </summary>
    public static bool StoreStats()
    {
      if (!SteamManager.Initialized)
      {
        return false;
      }

      EResult result = EResult.k_EResultOK;
      foreach (string name in _stats.Keys.ToList())
      {
        if (_serverStats.TryGetValue(name, out int stored) && _stats[name] < stored)
        {
          _stats[name] = stored;
          result = EResult.k_EResultInvalidParam;
        }
        else
        {
          _serverStats[name] = _stats[name];
        }
      }

      foreach (string name in _achievements.Where(_serverAchievements.Add).ToList())
      {
        Callback<UserAchievementStored_t>.Dispatch(new UserAchievementStored_t { m_nGameID = SteamUtils.GetAppID(), m_rgchAchievementName = name });
      }

      Callback<UserStatsStored_t>.Dispatch(new UserStatsStored_t { m_nGameID = SteamUtils.GetAppID(), m_eResult = result });
      return true;
    }

    public static bool RequestCurrentStats()
    {
      if (!SteamManager.Initialized)
      {
        return false;
      }

      _stats = new Dictionary<string, int>(_serverStats);
      _achievements = new HashSet<string>(_serverAchievements);
      Callback<UserStatsReceived_t>.Dispatch(new UserStatsReceived_t { m_nGameID = SteamUtils.GetAppID(), m_eResult = EResult.k_EResultOK });
      return true;
    }

    public static bool ResetAllStats(bool achievementsToo)
    {
      if (!SteamManager.Initialized)
      {
        return false;
      }

      _stats.Clear();
      _serverStats.Clear();
      if (achievementsToo)
      {
        _achievements.Clear();
        _serverAchievements.Clear();
      }

      return true;
    }
  }
}

/// <summary>
/// Starts the stand-in client: Steam is up while one is awake in the scene.
/// </summary>
public class SteamManager : MonoBehaviour
{
  public static bool Initialized
  {
    get
    {
      SteamManager manager = FindObjectOfType<SteamManager>();
      return manager != null && manager._awake;
    }
  }
}
