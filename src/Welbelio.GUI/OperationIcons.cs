namespace Welbelio;

/// <summary>
/// Well known icons
/// </summary>
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public enum OperationIcons
{
    /// <summary>Nothing at all</summary>
    None = 0,

    /// <summary>Something has been paused</summary>
    Paused = 1,

    /// <summary>Something has been started</summary>
    Play = 2,

    /// <summary>The last transaction went well :)</summary>
    Success = 3,

    /// <summary>Special message</summary>
    Information = 4,

    /// <summary>That's a question isn't it?</summary>
    Question = 5,

    /// <summary>Something is wrong!</summary>
    Exclamation = 6,

    /// <summary>Something is probably wrong</summary>
    Warning = 7,

    /// <summary>The last transaction went not well :(</summary>
    Error = 8,

    /// <summary>The last transaction was aborted</summary>
    Abort = 9,

    /// <summary>Something is currently transferring</summary>
    Loading = 10,

    /// <summary>Save last transaction</summary>
    Save = 11,

    /// <summary>Delete last transaction</summary>
    Delete = 12,

    /// <summary>Upgrade something</summary>
    Upgrade = 13,

    /// <summary>A key</summary>
    Key = 14,

    /// <summary>Disabled/Offline</summary>
    Disabled = 15,

    /// <summary>Reading a file</summary>
    File_Read = 16,

    /// <summary>Decrypting something</summary>
    Security_Decrypt = 17
}
