// Stand-in for UnityEngine.SocialPlatforms.TimeScope (Unity engine): the period a leaderboard shows.
namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope { AllTime }
}
