// Stand-in for GooglePlayGames.PlayGamesPlatform (Google Play Games plugin): the local social platform under Play Games' name.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        static PlayGamesPlatform instance;
        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());
        public static PlayGamesPlatform Activate() => (PlayGamesPlatform)(Social.Active = Instance);
    }
}
