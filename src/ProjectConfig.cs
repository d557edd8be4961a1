/*
 * Unity component holding build, version and platform settings, supported text and audio
 * languages, and service keys as serialized fields; FullVersion joins Version and LastBuildVersion
 * into one string.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProjectConfig : MonoBehaviour
{
  public int LastBuildVersion;
  public string LastBuildMachine;
  public string LastBuildUser;
  public string BuildDate;
  public string Version;

  public List<Language> Languages;
  public List<Language> AudioLanguages;
  public BuildTargetGroupDaldeRio TargetPlatform;
  public Quality MaxQuality = Quality.Fantastic;

  public string codename;
  public string bundleID;
  public string gameGroup;
  public string iOSAppID;

  public string gamePrefabsPath;

  public string adUnitId;
  public string houseAdId;
  public string appsFlyerKey;
  public string contentUrl;
  public string googleAnalyticsKey;
  public string googleAnalyticsAppName;

  /// <summary>
  /// Example: Version "1.4" with LastBuildVersion 37 gives "1.4.37".
  /// </summary>
  public string FullVersion
  {
    get
    {
      return string.Format("{0}.{1}", Version, LastBuildVersion);
    }
  }
}
