using Xunit;

// The tests share the host's active drawing and the library's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
