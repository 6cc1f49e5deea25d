using Xunit;

namespace Security.Tests;

/// <summary>
/// Tests that touch static or global state (culture, NLog configuration, XtraLocalizer,
/// UserLookAndFeel) join this collection so they never run in parallel with each other.
/// </summary>
[CollectionDefinition("Global state", DisableParallelization = true)]
public class GlobalStateCollection
{
}
