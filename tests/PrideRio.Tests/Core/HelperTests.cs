/*
 * Pins the core's small helpers to exact values. It covers the date ranges behind the filter
 * options, the invariant date text, the email check, the filter option lists, and the URL batching
 * and query building in ApiHelper. Every input is fixed, so each expected value can be traced by
 * hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PrideRio.Core;
using PrideRio.Core.Helpers;
using Xunit;

namespace PrideRio.Tests.Core
{
    public class HelperTests
    {
        /// <summary>
        /// From Wednesday 2024-03-06 10:00, option 0 runs from Sunday the 3rd to one second before
        /// the same time next Sunday. Option 1 covers the seven days back to the previous
        /// Wednesday. Option 2 starts a week later and ends six days after that, with no second
        /// taken off.
        /// </summary>
        [Theory]
        [InlineData(0, "2024-03-03T10:00:00", "2024-03-10T09:59:59")] // this week, from Sunday, time kept
        [InlineData(1, "2024-02-28T10:00:00", "2024-03-06T09:59:59")] // the seven days before
        [InlineData(2, "2024-03-13T10:00:00", "2024-03-19T10:00:00")] // next week, six days on
        public void SetFilterDate_GivesTheRangeOfEachOption(int option, string start, string end)
        {
            var range = DateTimeHelper.SetFilterDate(option, new DateTime(2024, 3, 6, 10, 0, 0));
            Assert.Equal(new[] { DateTime.Parse(start), DateTime.Parse(end) }, range);
        }

        [Fact]
        public void SetFilterDate_UnknownOptionIsEmpty_AndDatesFormatInvariantly()
        {
            // An option outside the known ones, such as 9, gives an empty array rather than
            // throwing.
            Assert.Empty(DateTimeHelper.SetFilterDate(9, DateTime.Today));
            // The date text has a T separator and no fraction or offset, whatever the current
            // culture.
            Assert.Equal("2024-03-06T07:08:09", new DateTime(2024, 3, 6, 7, 8, 9).ToDateString());
        }

        [Theory]
        [InlineData("ann.lee@mail.example.com", true)]
        [InlineData("ann@mail", false)]
        public void CheckEmailAddress(string email, bool valid)
        {
            Assert.Equal(valid, ValidationHelper.CheckEmailAddress(email));
        }

        [Fact]
        public void CheckEmailAddress_RefusesALongNameWithoutAnAt_AtOnce()
        {
            // Runs the check on a task with a five-second limit, so a slow check on a long string
            // with no @ fails the test instead of stalling the run.
            var check = Task.Run(() => ValidationHelper.CheckEmailAddress("anaclaradasilvasantosriostudiotest!"));
            Assert.True(check.Wait(TimeSpan.FromSeconds(5)));
            Assert.False(check.Result);
        }

        [Fact]
        public void Filters_MatchValuesByPosition_AndNeedEnoughValues()
        {
            var values = new List<int> { 10, 11, 12, 13, 14, 15, 16 };
            var staff = FilterHelper.GetStaffFilter(values);
            var service = FilterHelper.GetServiceFilter(values);
            // Each option takes the value at its own index, so index 3 carries 13 in both lists
            // under a different label.
            Assert.Equal(("Public", 13), (staff[3].Option, staff[3].Value));
            Assert.Equal(("Private", 13), (service[3].Option, service[3].Value));
            Assert.Equal("Who can't Login", staff.Last().Option);
            // Three values are too few for the discount-code options, and the call throws instead
            // of building a shorter list.
            Assert.Throws<ArgumentOutOfRangeException>(() => FilterHelper.DiscountCodeFilterOptions(new List<int> { 1, 2, 3 }));
            // Of the three gift certificate options, only the first starts selected.
            Assert.Equal(new[] { true, false, false }, FilterHelper.GiftCertificateTypeOption().Select(o => o.IsSelected));
        }

        [Fact]
        public void BatchUrls_OnePerIdInChunks()
        {
            var ids = Enumerable.Range(1, 45).ToList();
            Assert.Equal(new[] { "customers/1/stats", "customers/2/stats" }, ApiHelper.GetBatchEndPoints(new List<int> { 1, 2 }, "customers/", "/stats"));
            // 45 ids in chunks of 20 give 20, 20 and 5, and the fifth URL of the last chunk is the
            // one for id 45. splitList uses chunks of 30, so 65 ids give 30, 30 and 5.
            Assert.Equal(new[] { 20, 20, 5 }, ApiHelper.GetBatchEndPointsByLimit(ids, "staff/", "").Select(c => c.Count));
            Assert.Equal("staff/45", ApiHelper.GetBatchEndPointsByLimit(ids, "staff/", "")[2][4]);
            Assert.Equal(new[] { 30, 30, 5 }, ApiHelper.splitList(Enumerable.Range(1, 65).ToList()).Select(c => c.Count));
            Assert.Throws<DivideByZeroException>(() => ids.Split(0));
        }

        [Theory]
        [InlineData(new[] { 3, 7 }, "addons?ids=3&ids=7")]
        [InlineData(new int[0], "addons?")]
        public void JoinString_RepeatsTheIdsKey(int[] ids, string expected)
        {
            Assert.Equal(expected, ApiHelper.JoinString("addons", ids.ToList()));
        }
    }
}
