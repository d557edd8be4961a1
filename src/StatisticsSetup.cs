/// <summary>
/// Statistics reporting settings: a backend kind, an enable flag, a level, an IP to ignore, a
/// logging host and port, and an HTTP endpoint.
/// </summary>
public static class StatisticsSetup {
	public static StatisticsKind statisticsKind = StatisticsKind.PHP;

    public static int levelOfStatistic;

	public static bool statisticEnabled = true;
	public static string ignoreIp = "x";

    public static string splunkDomain = "logger.example";
	public static int splunkPort = 8044;
		
	public static string PhpUrl = "http://stats.example/codlog/log.php";

}
