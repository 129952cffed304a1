/*
 * Feedback list reply and its row type; CFunc.ToList fills each row by column name, with
 * CreatedDate arriving as year-month-day text.
 */
using System.Collections.Generic;

namespace FinBrileZaWCFEntities
{
    public class BrileZaCLFeedBackList : RalraDexEntities.BrilezaCLResponse
    {
        public List<BrileZaCLFeedBack> FeedBacks { get; set; }
    }

    public class BrileZaCLFeedBack
    {
        public int FeedBackId { get; set; }
        public string FeedBackType { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public string CreatedDate { get; set; }
    }
}
