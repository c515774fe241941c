using QuanoNex;

namespace RalnoRa.Repair
{
    /// <summary>
    /// Error types for trying to repair a single file
    /// </summary>
    public enum ErrorType { Unknown = 0, FileMissing, Warning }
}
