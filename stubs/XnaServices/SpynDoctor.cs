// Stand-in for the SpynDoctor top-score library: real sorted score lists saved through BinaryWriter/BinaryReader,
// and an OnlineDataSyncManager that only tracks its state, since there are no network peers to exchange scores with.
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace SpynDoctor
{
    public delegate void AfterStopDelegate();

    // What the sync manager exchanges; with no peers nothing is asked of it.
    public interface IOnlineSyncTarget { }

    public class TopScoreEntry
    {
        public TopScoreEntry(string gamertag, int score)
        {
            Gamertag = gamertag;
            Score = score;
        }

        public string Gamertag { get; private set; }
        public int Score { get; private set; }
    }

    public class TopScoreListContainer : IOnlineSyncTarget
    {
        readonly List<TopScoreEntry>[] lists;
        readonly int[] maxSizes;

        public TopScoreListContainer(int listCount, int listMaxSize)
        {
            lists = new List<TopScoreEntry>[listCount];
            maxSizes = new int[listCount];
            for (int i = 0; i < listCount; i++)
            {
                lists[i] = new List<TopScoreEntry>();
                maxSizes[i] = listMaxSize;
            }
        }

        // Reads exactly what save wrote: list count, then per list its maximum size, entry count and entries.
        public TopScoreListContainer(BinaryReader reader)
        {
            int listCount = reader.ReadInt32();
            lists = new List<TopScoreEntry>[listCount];
            maxSizes = new int[listCount];
            for (int i = 0; i < listCount; i++)
            {
                maxSizes[i] = reader.ReadInt32();
                int count = reader.ReadInt32();
                lists[i] = new List<TopScoreEntry>(count);
                for (int j = 0; j < count; j++)
                {
                    string gamertag = reader.ReadString();
                    lists[i].Add(new TopScoreEntry(gamertag, reader.ReadInt32()));
                }
            }
        }

        public void save(BinaryWriter writer)
        {
            writer.Write(lists.Length);
            for (int i = 0; i < lists.Length; i++)
            {
                writer.Write(maxSizes[i]);
                writer.Write(lists[i].Count);
                foreach (TopScoreEntry entry in lists[i])
                {
                    writer.Write(entry.Gamertag);
                    writer.Write(entry.Score);
                }
            }
        }

        // One entry per gamertag, kept only if it beats that gamertag's old score; the list stays sorted by score,
        // highest first (a new score goes above an equal older one), and is cut to its maximum size.
        public void addEntry(int listIndex, TopScoreEntry entry, OnlineDataSyncManager manager)
        {
            List<TopScoreEntry> list = lists[listIndex];
            int old = list.FindIndex(e => e.Gamertag == entry.Gamertag);
            if (old >= 0)
            {
                if (list[old].Score >= entry.Score)
                    return;
                list.RemoveAt(old);
            }
            int at = list.FindIndex(e => e.Score <= entry.Score);
            list.Insert(at < 0 ? list.Count : at, entry);
            if (list.Count > maxSizes[listIndex])
                list.RemoveRange(maxSizes[listIndex], list.Count - maxSizes[listIndex]);
        }

        public int getFullListSize(int listIndex)
        {
            return lists[listIndex].Count;
        }

        // Fills page with the entries of that page (page.Length entries a page); slots past the end become null.
        public void fillPageFromFullList(int listIndex, int pageNumber, TopScoreEntry[] page)
        {
            List<TopScoreEntry> list = lists[listIndex];
            for (int i = 0; i < page.Length; i++)
            {
                int at = pageNumber * page.Length + i;
                page[i] = at < list.Count ? list[at] : null;
            }
        }
    }

    // Enabled means syncing. A stop asked for while syncing ends at the next Update (there is no worker to wait
    // for); asked for while idle it ends at once. Either way the callback runs once, when the stop ends.
    public class OnlineDataSyncManager : GameComponent
    {
        bool stopping;
        AfterStopDelegate afterStop;

        public OnlineDataSyncManager(int version, Game game) : base(game)
        {
            Enabled = false;
        }

        public void start(SignedInGamer hostGamer, IOnlineSyncTarget target)
        {
            Enabled = true;
        }

        public bool isStopping()
        {
            return stopping;
        }

        public void stop()
        {
            stop(null, false);
        }

        public void stop(AfterStopDelegate afterStop, bool gameExiting)
        {
            if (!Enabled)
            {
                if (afterStop != null)
                    afterStop();
                return;
            }
            stopping = true;
            this.afterStop = afterStop;
        }

        public override void Update(GameTime gameTime)
        {
            if (!stopping)
                return;
            stopping = false;
            Enabled = false;
            AfterStopDelegate callback = afterStop;
            afterStop = null;
            if (callback != null)
                callback();
        }
    }
}
