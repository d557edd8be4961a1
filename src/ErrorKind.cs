/// <summary>
/// Error severities in ascending order, with None as 0.
/// </summary>
public enum ErrorKind {
	None,
	Debug,
	Warning,
	Error,
	Fatal,
}
