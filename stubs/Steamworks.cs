// Stand-in for Facepunch.Steamworks (the Steam client library), written from the game's callers:
// only the members they use. Steam is an online service that these machines cannot reach, so this
// is a plain in-memory client: achievements and leaderboards live in the Client object, the local
// user is "Player", and every request answers at once (a board is found at once unless a test sets
// BoardSearchUpdates).
using System;
using System.Collections.Generic;

namespace Facepunch.Steamworks
{
    public class Client
    {
        public enum LeaderboardSortMethod { Ascending, Descending }
        public enum LeaderboardDisplayType { Numeric }

        public static Client Instance { get; private set; }

        public Achievements Achievements { get; private set; }

        internal const string LocalUserName = "Player";

        readonly Dictionary<string, Leaderboard> leaderboards = new Dictionary<string, Leaderboard>();

        /// <summary>How many Update calls Steam takes to find a board asked for next: a slow connection.</summary>
        public int BoardSearchUpdates;

        public Client(uint appId)
        {
            Achievements = new Achievements();
            Instance = this;
        }

        /// <summary>Pumps Steam callbacks: the only ones pending are boards still being found.</summary>
        public void Update()
        {
            foreach (Leaderboard board in leaderboards.Values)
            {
                if (board.searchUpdatesLeft > 0)
                {
                    board.searchUpdatesLeft--;
                }
            }
        }

        public void Dispose()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        /// <summary>The same name gives the same board for the life of this client.</summary>
        public Leaderboard GetLeaderboard(string name, LeaderboardSortMethod sortMethod, LeaderboardDisplayType displayType)
        {
            Leaderboard board;
            if (!leaderboards.TryGetValue(name, out board))
            {
                board = new Leaderboard(sortMethod);
                board.searchUpdatesLeft = BoardSearchUpdates;
                leaderboards[name] = board;
            }
            return board;
        }
    }

    public class Achievement
    {
        /// <summary>True once unlocked.</summary>
        public bool State { get; internal set; }
    }

    public class Achievements
    {
        readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

        public Achievement Find(string id)
        {
            Achievement a;
            if (!achievements.TryGetValue(id, out a))
            {
                a = new Achievement();
                achievements[id] = a;
            }
            return a;
        }

        /// <summary>Unlocks the achievement; apply (send to Steam now) has nothing to do here.</summary>
        public void Trigger(string id, bool apply = true)
        {
            Find(id).State = true;
        }
    }

    public static class Callbacks
    {
        /// <summary>Steam's result codes; no request fails in memory, so none is ever passed.</summary>
        public enum Result { }

        public delegate void FailureCallback(Result reason);
    }

    public class Leaderboard
    {
        public enum RequestType { Global, GlobalAroundUser, Friends }

        public class Entry
        {
            public int GlobalRank;
            public string Name;
            public int Score;
        }

        /// <summary>Passed to the AddScore callback; the game only logs it.</summary>
        public struct AddScoreResult
        {
        }

        public delegate void FetchScoresCallback(Entry[] entries);
        public delegate void AddScoreCallback(AddScoreResult result);

        readonly Client.LeaderboardSortMethod sortMethod;
        readonly List<Entry> entries = new List<Entry>();
        internal int searchUpdatesLeft;

        internal Leaderboard(Client.LeaderboardSortMethod sortMethod)
        {
            this.sortMethod = sortMethod;
        }

        /// <summary>Usable once found.</summary>
        public bool IsValid
        {
            get { return searchUpdatesLeft <= 0; }
        }

        /// <summary>
        /// Stores the local user's score. With onlyIfBetter an old score is replaced only by a
        /// better one: higher on a Descending board, lower on an Ascending one.
        /// </summary>
        public void AddScore(bool onlyIfBetter, int score, int[] subScores = null, AddScoreCallback onSuccess = null, Callbacks.FailureCallback onFailure = null)
        {
            Entry mine = entries.Find(e => e.Name == Client.LocalUserName);
            if (mine == null)
            {
                entries.Add(new Entry { Name = Client.LocalUserName, Score = score });
            }
            else if (!onlyIfBetter || Compare(score, mine.Score) < 0)
            {
                mine.Score = score;
            }
            entries.Sort((a, b) => Compare(a.Score, b.Score));
            for (int i = 0; i < entries.Count; i++)
            {
                entries[i].GlobalRank = i + 1;
            }
            if (onSuccess != null)
            {
                onSuccess(new AddScoreResult());
            }
        }

        /// <summary>
        /// Calls back with the requested rows, best first: Global gives ranks start..end (1-based),
        /// GlobalAroundUser the ranks from the user's rank + start to the user's rank + end (none
        /// while the user has no score), Friends the local user alone. Without a callback (the
        /// game's FetchScores()) nothing is answered.
        /// </summary>
        public void FetchScores(RequestType type = RequestType.Global, int start = 1, int end = 10, FetchScoresCallback onSuccess = null)
        {
            Entry mine = entries.Find(e => e.Name == Client.LocalUserName);
            List<Entry> rows = new List<Entry>();
            if (type == RequestType.Friends)
            {
                if (mine != null)
                {
                    rows.Add(mine);
                }
            }
            else if (type == RequestType.Global || mine != null)
            {
                int offset = type == RequestType.GlobalAroundUser ? mine.GlobalRank : 0;
                rows = entries.FindAll(e => e.GlobalRank >= offset + start && e.GlobalRank <= offset + end);
            }
            if (onSuccess != null)
            {
                onSuccess(rows.ToArray());
            }
        }

        /// <summary>Negative when score a ranks above score b on this board.</summary>
        int Compare(int a, int b)
        {
            return sortMethod == Client.LeaderboardSortMethod.Descending ? b.CompareTo(a) : a.CompareTo(b);
        }
    }
}
