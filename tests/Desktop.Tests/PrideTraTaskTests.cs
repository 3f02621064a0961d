using System;
using PrideTra;
using Xunit;

namespace Desktop.Tests
{
    public class PrideTraTaskTests
    {
        class CheckTask : AbstractCustomTask
        {
            public string[] Errors = new string[0];

            public override bool Execute()
            {
                foreach (string error in Errors)
                    AddError(error);
                return SetTaskComplete();
            }
        }

        [Fact]
        public void ATaskRecordsItsErrorsAndItsCompletion()
        {
            var clean = new CheckTask { Task = new TaskInfo { Status = "Pending" } };
            Assert.True(clean.Execute());
            Assert.Equal("Complete", clean.Task.Status);
            Assert.NotNull(clean.Task.Completed);

            var failing = new CheckTask { Task = new TaskInfo(), Errors = new[] { "no image", "no slab file" } };
            Assert.True(failing.Execute());
            Assert.Equal("no image" + Environment.NewLine + "no slab file", failing.Task.Status);
        }

        [Fact]
        public void AnotherAttemptCountsAndIsScheduled()
        {
            var task = new TaskInfo { AttemptCount = 1 };
            DateTime next = new DateTime(2026, 12, 15, 12, 0, 0);
            task.IncrementAttemptCount(next);
            Assert.Equal(2, task.AttemptCount);
            Assert.Equal(next, task.Scheduled);
        }
    }
}
