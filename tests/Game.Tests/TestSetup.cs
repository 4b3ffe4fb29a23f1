using Xunit;

// The game, the engine stand-in and the server stand-in keep their state in statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
