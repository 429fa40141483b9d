using Xunit;

// The stand-in's scene and PlayerPrefs are global: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
