/*
 * Plain settings holder: a tag list, which starts null unless set, plus booking, customer and
 * review notification flags.
 */
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Models
{
    public class NotificationSettings
    {
        public List<string> NotificationTags { get; set; }

        public Boolean IsBookingNotification { get; set; }

        public Boolean IsCustomerNotification { get; set; }

        public Boolean IsReviewNotification { get; set; }

    }
}
