/*
 * Measures the calendar distance between two dates as whole years, months and days plus a sub-day
 * remainder, stored in an immutable struct. CompareDates orders its arguments, then runs a small
 * state machine that counts each unit one step at a time from the earlier date. It adjusts for
 * days that were clamped by month length.
 */
using System;

namespace GARDANIA.RegoCheck.Core.Models
{
    /// <summary>
    /// Variable of <see cref="DateTimeSpan"/> type represent information about elapsed period of time between 2 dates.
    /// </summary>
    public struct DateTimeSpan
    {
        readonly int years;
        readonly int months;
        readonly int days;
        readonly int hours;
        readonly int minutes;
        readonly int seconds;
        readonly int milliseconds;

        /// <summary>
        /// Stores the components as given, with no range checks or normalisation.
        /// </summary>
        public DateTimeSpan(int years, int months, int days, int hours, int minutes, int seconds, int milliseconds)
        {
            this.years = years;
            this.months = months;
            this.days = days;
            this.hours = hours;
            this.minutes = minutes;
            this.seconds = seconds;
            this.milliseconds = milliseconds;
        }

        /// <summary>
        ///Returns difference between specified dates as <see cref="DateTimeSpan"/>.
        /// </summary>
        /// <param name="date1">First date.</param>
        /// <param name="date2">Second date.</param>
        public static DateTimeSpan CompareDates(DateTime date1, DateTime date2)
        {
            // Swapping makes the result the same for either argument order.
            if (date2 < date1)
            {
                DateTime tmpDate = date1;
                date1 = date2;
                date2 = tmpDate;
            }

            // iterDate stays fixed while a phase counts, and each candidate is iterDate plus
            // count+1 units. It moves forward only when a phase ends.
            DateTime iterDate = date1;
            int yearCount = 0;
            int monthCount = 0;
            int dayCount = 0;

            Phase resultPhase = Phase.Years;
            DateTimeSpan result = new DateTimeSpan();

            // The start day is kept because AddYears and AddMonths clamp to the last day of a
            // shorter month. The Months phase uses it to undo that clamp.
            int date1Day = iterDate.Day;

            // Each pass tests one more unit, so the loop runs yearCount + monthCount + dayCount +
            // 3 times.
            while (resultPhase != Phase.Done)
            {
                switch (resultPhase)
                {
                    case Phase.Years:
                        // Counts whole years while adding one more still lands on or before date2.
                        if (iterDate.AddYears(yearCount + 1) > date2)
                        {
                            resultPhase = Phase.Months;
                            iterDate = iterDate.AddYears(yearCount);
                        }
                        else
                        {
                            yearCount++;
                        }
                        break;
                    case Phase.Months:
                        if (iterDate.AddMonths(monthCount + 1) > date2)
                        {
                            resultPhase = Phase.Days;
                            iterDate = iterDate.AddMonths(monthCount);
                            // Worked case: date1 is 2020-02-29 and date2 is 2021-03-30. One year
                            // gives 2021-02-28 (clamped) and one month gives 2021-03-28. This step
                            // moves it to 2021-03-29 because March has 31 days, and one day then
                            // reaches date2, for a result of 1 year, 1 month, 1 day.
                            if (iterDate.Day < date1Day && date1Day <= DateTime.DaysInMonth(iterDate.Year, iterDate.Month))
                                iterDate = iterDate.AddDays(date1Day - iterDate.Day);
                            // A restored day past the end date means the last month was not full.
                            if (iterDate > date2)
                            {
                                monthCount--;
                                iterDate = iterDate.AddMonths(-1);
                            }
                        }
                        else
                        {
                            monthCount++;
                        }
                        break;
                    case Phase.Days:
                        if (iterDate.AddDays(dayCount + 1) > date2)
                        {
                            iterDate = iterDate.AddDays(dayCount);
                            // Because one more day would pass date2, this difference is under a
                            // day, so only its hour to millisecond parts are kept.
                            TimeSpan timeDifference = date2 - iterDate;
                            result = new DateTimeSpan(yearCount, monthCount, dayCount, timeDifference.Hours
                                , timeDifference.Minutes, timeDifference.Seconds, timeDifference.Milliseconds);
                            resultPhase = Phase.Done;
                        }
                        else
                        {
                            dayCount++;
                        }
                        break;
                }
            }


            // The Days phase always sets result before the loop can end, so the zeroed default is
            // never returned.
            return result;
        }

        public int Years { get { return years; } }
        public int Months { get { return months; } }
        public int Days { get { return days; } }
        public int Hours { get { return hours; } }
        public int Minutes { get { return minutes; } }
        public int Seconds { get { return seconds; } }
        public int Milliseconds { get { return milliseconds; } }

        /// <summary>
        /// States of the counting loop, run in this order.
        /// </summary>
        enum Phase { Years, Months, Days, Done }
    }

}
