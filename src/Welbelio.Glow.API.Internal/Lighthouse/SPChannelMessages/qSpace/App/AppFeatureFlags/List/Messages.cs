using MessagePack;
using Welbelio.Glow.SDK;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppFeatureFlags.List;
/// <summary>
/// Returns the configured Apps and all their feature flags
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    /// <summary>
    /// Filter by service name
    /// </summary>
    [Key(nameof(ForService))]
    public string ForService { get; set; }
}

/// <summary>
/// Answer to the feature flag list. A caller should hide or disable editing when HasEditAccess is
/// false.
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
    /// <summary>
    /// Whether the operation was successfull. Does not mean that the operation was executed, check <see cref="IsPermissionDenied"/> 
    /// </summary>
    [Key(nameof(IsSuccess))]
    public bool IsSuccess { get; set; }
    /// <summary>
    /// Whether there is not enough permissions to execute the operation
    /// </summary>
    [Key(nameof(IsPermissionDenied))]
    public bool IsPermissionDenied { get; set; }
    /// <summary>
    /// Optional message, usually used if <see cref="IsSuccess"/> and <see cref="IsPermissionDenied"/> are both false
    /// </summary>
    [Key(nameof(Message))]
    public string Message { get; set; }

    /// <summary>
    /// Tells whether this caller may send Edit requests. Listing works without it.
    /// </summary>
    [Key(nameof(HasEditAccess))]
    public bool HasEditAccess { get; set; }
    [Key(nameof(AppFeatures))]
    public List<AppFeatureDescriptor> AppFeatures { get; set; }

    /// <summary>
    /// One flag as configured for an application. Values travel as strings whatever the Kind, so
    /// parse them by Kind.
    /// </summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class AppFeatureDescriptor : SafeType
    {
        /// <summary>
        /// The id to pass as ChangeRequest.Id when editing this flag.
        /// </summary>
        [Key(nameof(Id))]
        public long Id { get; set; }
        [Key(nameof(Key))]
        public string Key { get; set; }
        [Key(nameof(Kind))]
        public AppFeatureFlagKinds Kind { get; set; }
        [Key(nameof(Scope))]
        public GlowAppScope Scope { get; set; }
        [Key(nameof(Title))]
        public string Title { get; set; }
        [Key(nameof(Description))]
        public string Description { get; set; }
        [Key(nameof(Category))]
        public string Category { get; set; }
        [Key(nameof(Group))]
        public string Group { get; set; }
        /// <summary>
        /// Sort position for display within Category and Group.
        /// </summary>
        [Key(nameof(Order))]
        public int Order { get; set; }
        [Key(nameof(DefaultValue))]
        public string DefaultValue { get; set; }
        /// <summary>
        /// Kept as text so it fits every Kind; compare it only after parsing by Kind.
        /// </summary>
        [Key(nameof(MinValue))]
        public string MinValue { get; set; }
        [Key(nameof(MaxValue))]
        public string MaxValue { get; set; }
        /// <summary>
        /// Number of text lines an editor should show for this flag's value.
        /// </summary>
        [Key(nameof(Lines))]
        public int Lines { get; set; }
        [Key(nameof(ExtraData))]
        public string ExtraData { get; set; }
        [Key(nameof(EditDate))]
        public DateTime EditDate { get; set; }
        /// <summary>
        /// The effective value. It may differ from DefaultValue when the flag was changed.
        /// </summary>
        [Key(nameof(CurrentValue))]
        public string CurrentValue { get; set; }
    }
}
