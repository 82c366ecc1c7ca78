using Xunit;

// The engine stand-in's scene, time and input are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
