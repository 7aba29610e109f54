using Xunit;

// The tests share the application's context and settings, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
