// Stand-in for GooglePlayGames.PlayGamesPlatform (Google Play Games plugin): the local social platform under Play Games' name.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        static PlayGamesPlatform instance;
        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();
        public static void Activate() => Social.Active = Instance;
    }
}
