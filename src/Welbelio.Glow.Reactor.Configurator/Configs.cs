/*
 * Declares the configuration type that Program loads from and saves to JSON; it defines no
 * members.
 */
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Base.Entities.Configurator;
using System.Text.Json.Serialization;

#nullable disable

namespace Welbelio.Glow.Reactor.Configurator;

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
internal sealed class Configs
{
}
