using Xunit;

// Mono's Windows Forms keeps one display connection for the whole process: tests that make
// windows must not run on several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
