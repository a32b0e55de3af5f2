using Xunit;

// The game keeps much static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
