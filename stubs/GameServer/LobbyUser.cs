// Stand-in for the game's lobby server and the level-editor server: what the lobby keeps for one user.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    class LobbyUser
    {
        public string Save = "";
        // campaign -> { levelScores: { level: best score }, lastLevel }
        public JsonObject Levels = new JsonObject();
        public List<string> Bonuses = new List<string>();
        public List<JsonNode> Gifts = new List<JsonNode>();
    }
}
