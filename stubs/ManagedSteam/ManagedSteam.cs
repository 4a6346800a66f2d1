// Stand-in for the ManagedSteam wrapper, the Steam client and its stats server (not their code).
// Achievements are held in memory; requests and stores answer at once with OK.
using System;
using System.Collections.Generic;

namespace ManagedSteam
{
	/// <summary>
	/// SteamInterface is null while no Steam client runs; host/ sets it unless --no-steam is given.
	/// </summary>
	public class Steamworks
	{
		public static Steamworks SteamInterface { get; set; }

		public IStats Stats { get; private set; }
		public SteamUser User { get; private set; }
		public uint AppID { get; private set; }

		public Steamworks(uint appID)
		{
			AppID = appID;
			Stats = new C_Stats(appID);
			User = new SteamUser();
		}
	}

	public class SteamUser
	{
		public ulong GetSteamID() { return 1; }
	}

	public interface IStats
	{
		event Action<CallbackStructures.UserStatsReceived> UserStatsReceived;
		event Action<CallbackStructures.UserStatsStored> UserStatsStored;
		void RequestCurrentStats();
		void SetAchievement(string name);
		void ClearAchievement(string name);
		void StoreStats();
		void GetUserAchievement(ulong steamID, string name, out bool achieved);
	}

	/// <summary>
	/// The stats server: one user's achievements, kept in memory.
	/// </summary>
	class C_Stats : IStats
	{
		uint m_AppID;
		HashSet<string> m_Achieved = new HashSet<string>();

		public C_Stats(uint appID) { m_AppID = appID; }

		public event Action<CallbackStructures.UserStatsReceived> UserStatsReceived;
		public event Action<CallbackStructures.UserStatsStored> UserStatsStored;

		public void RequestCurrentStats()
		{
			UserStatsReceived?.Invoke(new CallbackStructures.UserStatsReceived { GameID = m_AppID, Result = SteamTypes.Result.OK });
		}

		public void SetAchievement(string name)
		{
			m_Achieved.Add(name);
			Console.WriteLine("steam: set " + name);
		}

		public void ClearAchievement(string name)
		{
			m_Achieved.Remove(name);
			Console.WriteLine("steam: cleared " + name);
		}

		public void StoreStats()
		{
			Console.WriteLine("steam: stored");
			UserStatsStored?.Invoke(new CallbackStructures.UserStatsStored { GameID = m_AppID, Result = SteamTypes.Result.OK });
		}

		public void GetUserAchievement(ulong steamID, string name, out bool achieved)
		{
			achieved = m_Achieved.Contains(name);
		}
	}
}

namespace ManagedSteam.CallbackStructures
{
	public struct UserStatsReceived
	{
		public ulong GameID;
		public SteamTypes.Result Result;
	}

	public struct UserStatsStored
	{
		public ulong GameID;
		public SteamTypes.Result Result;
	}
}

namespace ManagedSteam.SteamTypes
{
	public enum Result { OK = 1, Fail = 2 }
}
