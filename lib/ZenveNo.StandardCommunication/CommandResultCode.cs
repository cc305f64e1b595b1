namespace ZenveNo.StandardCommunication
{
    /// <summary>
    /// Error types in the low 16 bits of a failed command's result (CommandFailedException.ErrorCode).
    /// </summary>
    public enum CommandResultCode : uint
    {
        INVALID_PARAMETERS = 0x0004,
    }
}
