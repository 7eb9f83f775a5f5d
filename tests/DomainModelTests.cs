using System;
using TELBELIA.DomainModel.Cloud.EVNENIA;
using Xunit;

namespace TELBELIA.Tests
{
    public class DomainModelTests
    {
        [Fact]
        public void FirstVisitDayIsFiveWorkingDaysAfterSigningThenTheFirstScheduledWeekday()
        {
            // Fixed dates in December 2026 make the weekday arithmetic checkable.
            var shift = new SOFShiftModel();
            // Thursday 2026-12-10 + five working days = Thursday 2026-12-17
            shift.DefaultFirstVisitDay(new DateTime(2026, 12, 10), new DateTime(2026, 12, 1));
            Assert.Equal(new DateTime(2026, 12, 17), shift.FirstDay);

            // not before the schedule date, then the first scheduled weekday (Monday)
            shift.WeekDays.Add(DayOfWeek.Monday);
            // The schedule date 12-22 is later than 12-17, so it wins. The next scheduled Monday
            // after that Tuesday is 12-28.
            shift.DefaultFirstVisitDay(new DateTime(2026, 12, 10), new DateTime(2026, 12, 22));
            Assert.Equal(new DateTime(2026, 12, 28), shift.FirstDay);
        }
    }
}
