using Xunit;

// Windows Forms under Mono and the guid registry of AlneNex.SlimData are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
