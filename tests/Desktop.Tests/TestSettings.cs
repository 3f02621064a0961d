// Mono's test host can crash when WinForms tests load classes on several threads at once: run one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
