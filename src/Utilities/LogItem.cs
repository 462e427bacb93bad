/*
 * Declares the callback that takes one LogItem, and names the log levels.
 */
namespace CytaDor.Utilities
{
    public delegate void Logevent(LogItem li);

    public enum LogLevel
    {
        Debug,
        Info,
        Warning,
        error,
        verbose,
        RadioRx,
        RadioTx,
        Developer
    };
}
