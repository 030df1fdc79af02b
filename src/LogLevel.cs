/// <summary>
/// Logging levels with explicit values ranging from None at 0 to All at 3.
/// </summary>
public enum LogLevel {
	None        = 0,
	ErrorsAndInitialisation = 1,
	Warnings = 2,
	All = 3
}
