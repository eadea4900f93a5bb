// The tests share Variable's static values and the registry, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
