using System;
using Reporting.Models;
using Xunit;

namespace Desktop.Tests
{
    public class ReportingTaskTests
    {
        [Fact]
        public void TaskNeedsAReportBeforeItIsValid()
        {
            var task = new DailyTask { Interval = 2 };
            Assert.False(task.IsValid);
            Assert.Equal("Please select a report.", task.GetError());

            task.Program = "Inventory.trdx";
            Assert.False(task.IsValid);
            Assert.Equal("Please select a start time.", task.GetError());

            task.StartTime = DateTime.Now.AddDays(1);
            Assert.True(task.IsValid);
            Assert.Null(task.GetError());
        }

        [Fact]
        public void MonthlyTaskNeedsAMonthAndADayOfTheModeItIsIn()
        {
            var task = new MonthlyTask { Program = "Inventory.trdx", StartTime = DateTime.Now.AddDays(1) };
            Assert.Equal("Please select a month to schedule.", task.GetError());

            task.AddMonth("March");
            Assert.False(task.IsValid);
            Assert.Equal("Please select a numeric day of the month to schedule.", task.GetError());
            task.AddNumericDay(15);
            Assert.True(task.IsValid);

            // The numeric days stop counting when weekdays are chosen, but stay in the list.
            task.SelectingDays = false;
            Assert.False(task.IsValid);
            Assert.Equal("Please select a day of the week to schedule.", task.GetError());
            task.AddDayOfTheWeek(Task.WeekNumber.Second);
            Assert.False(task.IsValid);
            task.AddDayOfTheWeek(Task.DayOfTheWeek.Friday);
            Assert.True(task.IsValid);
            Assert.Single(task.NumericDaysOfMonth);
        }
    }
}
