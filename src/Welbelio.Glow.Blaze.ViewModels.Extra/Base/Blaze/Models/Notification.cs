using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.Models;

/// <summary>
/// A notification received by this device, stored in the "Notifications" collection of the local
/// database (Welbelio.Glow.Blaze.DB). Data carries the notification's payload under short keys
/// (for an incident: "nct" channel token, "id", "t" type, "f" flags, "title", "desc", ...).
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class Notification
{
    /// <summary>Document id, given by the database on insert.</summary>
    public int Id { get; set; }

    public string? Title { get; set; }

    public string? Description { get; set; }

    public DateTime CreatedAt { get; set; }

    /// <summary>Not yet seen in the notification list.</summary>
    public bool IsNew { get; set; }

    /// <summary>Opened.</summary>
    public bool IsRead { get; set; }

    /// <summary>Dismissed from the list.</summary>
    public bool IsArchived { get; set; }

    public Dictionary<string, string>? Data { get; set; }
}
