// Stand-in for the game's lobby server and the level-editor server: a published level with its checked/banned state, votes and ratings.
using System.Collections.Generic;

namespace GameServer
{
    public class EditorLevel
    {
        public string Id, Game, Text;
        public bool Checked, Banned;
        public int CheckVotes, BanVotes;
        public List<int> Ratings = new List<int>();
    }
}
