/*
 * Wraps a list of WorkSchedule records under a Results property.
 */
using System.Collections.Generic;

namespace PrideRio.Core
{
    public class IrregularWorkSchedule
    {
        public List<WorkSchedule> Results { get; set; }
    }
}
