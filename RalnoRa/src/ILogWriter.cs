/*
 * Declares a one-method contract that accepts a single line of log text.
 */
namespace RalnoRa
{
    public interface ILogWriter
    {
        void WriteLogLine(string text);
    }
}
