/*
 * Business logic for the common service: device registration, contact and feedback messages,
 * login, password change, user sign-up, static page text and service logging. Each method that
 * touches the database opens its own DBConnMgr in a using block, runs MySQL text commands through
 * CreateQuery, AddParameter and an Execute call, and maps the result into a response whose Isvalid
 * flag and ResponseCode report the outcome, 111 when accepted and 999 when rejected. Every
 * password goes through db.Encryption before it reaches SQL, so stored and compared values share
 * one form.
 */
using System;
using System.Collections.Generic;

namespace BAL.WcfBAL
{
    /// <summary>
    /// Holds no state and its Dispose is empty, so one instance can serve any number of calls and a
    /// using block around it only scopes the instance.
    /// </summary>
    public class CommonBAL : IDisposable
    {
        public RalraDexEntities.BrilezaClRegisterDeviceResponse RegisterDevice(RalraDexEntities.BrilezaCLRequest objRequest)
        {
            RalraDexEntities.BrilezaClRegisterDeviceResponse obj = new RalraDexEntities.BrilezaClRegisterDeviceResponse();
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                // The id is looked up by token instead of through LAST_INSERT_ID, so it comes back
                // whether INSERT IGNORE added a row or skipped it.
                db.CreateQuery("INSERT IGNORE INTO Devices (DeviceToken) VALUES (@DeviceToken); SELECT DeviceId FROM Devices WHERE DeviceToken=@DeviceToken", DAL.CmdType.Text);
                db.AddParameter("@DeviceToken", objRequest.DeviceToken);
                obj.DeviceId = Convert.ToInt32(db.ExecuteScalar());
            }
            obj.Isvalid = true;
            obj.ResponseCode = "111";
            obj.ResponseMessage = "Device registered";
            return obj;
        }

        /// <summary>
        /// Inserts the four fields as given and answers valid once the insert returns.
        /// </summary>
        public RalraDexEntities.BrilezaCLResponse ContactUsRequestUpdate(RalraDexEntities.BrilezaCLContactUsRequest objRequest)
        {
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                db.CreateQuery("INSERT INTO ContactUs (Name, Email, ContactNo, Message) VALUES (@Name, @Email, @ContactNo, @Message)", DAL.CmdType.Text);
                db.AddParameter("@Name", objRequest.Name);
                db.AddParameter("@Email", objRequest.Email);
                db.AddParameter("@ContactNo", objRequest.ContactNo);
                db.AddParameter("@Message", objRequest.Message);
                db.ExecuteNonQuery();
            }
            return new RalraDexEntities.BrilezaCLResponse() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Thank you for contacting us" };
        }

        public RalraDexEntities.BrilezaCLLoginResponse UserLogin(RalraDexEntities.BrilezaUserLogin objRequest)
        {
            List<RalraDexEntities.BrilezaCLLoginResponse> users;
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                // The user name and the encrypted password must match together, so a wrong
                // password and an unknown name both yield no rows and the same 999 reply.
                db.CreateQuery("SELECT UserCode, Name, UserType, TeamId FROM Users WHERE UserName=@UserName AND Password=@Password", DAL.CmdType.Text);
                db.AddParameter("@UserName", objRequest.UserName);
                db.AddParameter("@Password", db.Encryption(objRequest.Password));
                // ToList fills UserCode, Name, UserType and TeamId straight onto response objects,
                // so the matching row itself becomes the reply once the status fields are set.
                users = CFunc.ToList<RalraDexEntities.BrilezaCLLoginResponse>(db.ExecuteDataTable());
            }
            if (users.Count == 0)
            {
                return new RalraDexEntities.BrilezaCLLoginResponse() { Isvalid = false, ResponseCode = "999", ResponseMessage = "Invalid user name or password" };
            }
            // If several rows matched, only the first is returned.
            RalraDexEntities.BrilezaCLLoginResponse obj = users[0];
            obj.Isvalid = true;
            obj.ResponseCode = "111";
            obj.ResponseMessage = "Login successful";
            return obj;
        }

        public RalraDexEntities.BrilezaCLResponse ChangePassword(RalraDexEntities.BrilezaUserLogin objRequest)
        {
            int rows;
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                // Only a row whose current encrypted password matches is updated, so the
                // affected-row count doubles as the check of the old password.
                db.CreateQuery("UPDATE Users SET Password=@NewPassword WHERE UserName=@UserName AND Password=@Password", DAL.CmdType.Text);
                db.AddParameter("@NewPassword", db.Encryption(objRequest.NewPassword));
                db.AddParameter("@UserName", objRequest.UserName);
                db.AddParameter("@Password", db.Encryption(objRequest.Password));
                rows = db.ExecuteNonQuery();
            }
            if (rows == 0)
            {
                return new RalraDexEntities.BrilezaCLResponse() { Isvalid = false, ResponseCode = "999", ResponseMessage = "Invalid user name or password" };
            }
            return new RalraDexEntities.BrilezaCLResponse() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Password changed" };
        }

        public string GetSMSLink()
        {
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                // LIMIT 1 yields at most one active row; with no ORDER BY, which one comes back
                // when several are active is left to the database.
                db.CreateQuery("SELECT SMSLink FROM SysSMSSettings WHERE Active=1 LIMIT 1", DAL.CmdType.Text);
                return db.ExecuteScalar().ToString();
            }
        }

        public RalraDexEntities.BrilezaCLResponse VerifyNewUser(RalraDexEntities.BrilezaClNewUserRequest objRequest)
        {
            long count;
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                // A match on either the user name or the mobile number counts, so a new user must
                // differ from every existing user in both.
                db.CreateQuery("SELECT COUNT(*) FROM Users WHERE UserName=@UserName OR MobNo=@MobNo", DAL.CmdType.Text);
                db.AddParameter("@UserName", objRequest.UserName);
                db.AddParameter("@MobNo", objRequest.MobNo);
                // MySQL returns COUNT(*) as a BIGINT, hence the conversion to long.
                count = Convert.ToInt64(db.ExecuteScalar());
            }
            if (count > 0)
            {
                return new RalraDexEntities.BrilezaCLResponse() { Isvalid = false, ResponseCode = "999", ResponseMessage = "User already registered" };
            }
            return new RalraDexEntities.BrilezaCLResponse() { Isvalid = true, ResponseCode = "111", ResponseMessage = "New user" };
        }

        public RalraDexEntities.BrilezaCLResponse RegisterNewUser(RalraDexEntities.BrilezaClNewUserRequest objRequest)
        {
            // Reuses VerifyNewUser's reply: on a duplicate it is returned untouched, otherwise its
            // valid status and 111 code carry over and only the message changes.
            RalraDexEntities.BrilezaCLResponse obj = VerifyNewUser(objRequest);
            if (!obj.Isvalid)
            {
                return obj;
            }
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                // Self-registered accounts are always given UserType 'Member'.
                db.CreateQuery("INSERT INTO Users (UserName, Password, Name, MobNo, Email, UserType) VALUES (@UserName, @Password, @Name, @MobNo, @Email, 'Member')", DAL.CmdType.Text);
                db.AddParameter("@UserName", objRequest.UserName);
                db.AddParameter("@Password", db.Encryption(objRequest.Password));
                db.AddParameter("@Name", objRequest.Name);
                db.AddParameter("@MobNo", objRequest.MobNo);
                db.AddParameter("@Email", objRequest.Email);
                db.ExecuteNonQuery();
            }
            obj.ResponseMessage = "User registered";
            return obj;
        }

        public FinBrileZaWCFEntities.BrileZaCLFeedBackList GetFeedbackList(RalraDexEntities.BrilezaCLFeedbacksAndComplaints objRequest)
        {
            FinBrileZaWCFEntities.BrileZaCLFeedBackList obj = new FinBrileZaWCFEntities.BrileZaCLFeedBackList();
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                // Returns only that user's feedback, newest first by id, with CreatedDate
                // formatted in SQL as year-month-day text to fit the string property.
                db.CreateQuery("SELECT FeedBackId, FeedBackType, Subject, Message, DATE_FORMAT(CreatedDate, '%Y-%m-%d') AS CreatedDate FROM FeedBacks WHERE UserCode=@UserCode ORDER BY FeedBackId DESC", DAL.CmdType.Text);
                db.AddParameter("@UserCode", objRequest.UserCode);
                obj.FeedBacks = CFunc.ToList<FinBrileZaWCFEntities.BrileZaCLFeedBack>(db.ExecuteDataTable());
            }
            obj.Isvalid = true;
            obj.ResponseCode = "111";
            obj.ResponseMessage = "Ok";
            return obj;
        }

        /// <summary>
        /// The row is filed under the UserCode from the request, and the reply carries no id for
        /// it.
        /// </summary>
        public RalraDexEntities.BrilezaCLResponse FeedBacksAndComplaintsUpdate(RalraDexEntities.BrilezaCLFeedbacksAndComplaints objRequest)
        {
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                db.CreateQuery("INSERT INTO FeedBacks (UserCode, FeedBackType, Subject, Message) VALUES (@UserCode, @FeedBackType, @Subject, @Message)", DAL.CmdType.Text);
                db.AddParameter("@UserCode", objRequest.UserCode);
                db.AddParameter("@FeedBackType", objRequest.FeedBackType);
                db.AddParameter("@Subject", objRequest.Subject);
                db.AddParameter("@Message", objRequest.Message);
                db.ExecuteNonQuery();
            }
            return new RalraDexEntities.BrilezaCLResponse() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Thank you for your feedback" };
        }

        public RalraDexEntities.BrilezaCLStaticPageData GetStaticPageData(RalraDexEntities.BrilezaCLStaticPageDataRequest objRequest)
        {
            object content;
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                db.CreateQuery("SELECT PageContent FROM StaticPages WHERE PageName=@PageName", DAL.CmdType.Text);
                db.AddParameter("@PageName", objRequest.PageName);
                content = db.ExecuteScalar();
            }
            // A null scalar is read as no row for that page name and answered with 999.
            if (content == null)
            {
                return new RalraDexEntities.BrilezaCLStaticPageData() { Isvalid = false, ResponseCode = "999", ResponseMessage = "Page not found" };
            }
            return new RalraDexEntities.BrilezaCLStaticPageData() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Ok", PageContent = content.ToString() };
        }

        /// <summary>
        /// Static so callers can log without creating an instance; it stores only the type and text
        /// given and takes nothing from LoginUserInfo.
        /// </summary>
        public static void LogData(string logType, string logData)
        {
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                db.CreateQuery("INSERT INTO ServiceLog (LogType, LogData) VALUES (@LogType, @LogData)", DAL.CmdType.Text);
                db.AddParameter("@LogType", logType);
                db.AddParameter("@LogData", logData);
                db.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
        }
    }
}
