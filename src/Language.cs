/// <summary>
/// Languages, with None and All placed before the specific ones.
/// </summary>
public enum Language {
    None,
    All,
	English,
	Russian,
    Chinese,
    Latvian,
    Spanish,
    Japanese,
    Korean,
    Dutch,
    French,
    German
}
