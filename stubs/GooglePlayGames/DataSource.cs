// Stand-in for GooglePlayGames.BasicApi.DataSource (Google Play Games plugin): present so the BasicApi namespace exists.
namespace GooglePlayGames.BasicApi
{
    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
}
