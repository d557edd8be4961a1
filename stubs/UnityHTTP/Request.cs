// Stand-in for HTTP.Request (UnityHTTP library): only its two logging flags; the game's HTTP goes through WWW.
namespace HTTP
{
    public class Request
    {
        public static bool LogAllRequests;
        public static bool VerboseLogging;
    }
}
