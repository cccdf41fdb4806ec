using Xunit;

namespace Reactor.Tests;

[CollectionDefinition("Reactor", DisableParallelization = true)]
public sealed class ReactorCollection { }
