/*
 * Sealed view model with no members of its own; it only passes its busy page and channel to
 * ViewModelBase.
 */
using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Base.Blaze.ViewModels;

/// <summary>
/// Hides the class from editor completion lists, though code can still reference it.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class DummyViewModel(IBusyPage BusyPage, IChannel Channel) : ViewModelBase(BusyPage, Channel) ;
