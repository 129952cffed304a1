/*
 * Business-layer helpers: one writes an activity row stamped with the identity in LoginUserInfo,
 * and the other builds typed objects from a DataTable, which is how the WcfBAL classes turn query
 * results into responses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace BAL
{
    public static class CFunc
    {
        /// <summary>
        /// CompId, SiteId and UserId come from the static LoginUserInfo and must be set before this
        /// is called.
        /// </summary>
        public static void WriteUserLog(string activity, string docNo, string docId, string remarks)
        {
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                db.CreateQuery("INSERT INTO UserLog (CompId, SiteId, UserId, Activity, DocNo, DocId, Remarks) VALUES (@CompId, @SiteId, @UserId, @Activity, @DocNo, @DocId, @Remarks)", DAL.CmdType.Text);
                db.AddParameter("@CompId", LoginUserInfo.CompId);
                db.AddParameter("@SiteId", LoginUserInfo.SiteId);
                db.AddParameter("@UserId", LoginUserInfo.UserId);
                db.AddParameter("@Activity", activity);
                db.AddParameter("@DocNo", docNo);
                db.AddParameter("@DocId", docId);
                db.AddParameter("@Remarks", remarks);
                db.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Matches columns to public properties by exact name; unmatched columns and DBNull cells
        /// are skipped, leaving defaults, and values pass through Convert.ChangeType, e.g. a BIGINT
        /// into an int.
        /// </summary>
        public static List<T> ToList<T>(DataTable dt) where T : new()
        {
            List<T> list = new List<T>();
            foreach (DataRow row in dt.Rows)
            {
                T obj = new T();
                foreach (DataColumn col in dt.Columns)
                {
                    PropertyInfo prop = typeof(T).GetProperty(col.ColumnName);
                    if (prop != null && row[col] != DBNull.Value)
                    {
                        prop.SetValue(obj, Convert.ChangeType(row[col], prop.PropertyType), null);
                    }
                }
                list.Add(obj);
            }
            return list;
        }
    }
}
