using Xunit;

// The host keeps its state in statics (loaded plugins, Global): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
