/*
 * Integration tests that call BrilezaServiceCommon directly against its configured database. They
 * also read a local SMTP server's log and run a local HTTP listener that receives the SMS gateway
 * call. NewUser signs up and logs in a uniquely named user; the member tests also use it, so no
 * two tests share an account. Refusals are checked through ResponseCode "999", and successful
 * saves through Isvalid or "111".
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using RalraDexEntities;
using Xunit;

namespace ralraDex.Tests
{
    public class BrilezaServiceCommonTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own service
        /// object.
        /// </summary>
        private readonly BrilezaServiceCommon service = new BrilezaServiceCommon();

        // Signs a fresh user up through the service; UserCode is filled from its login.
        public static BrilezaClNewUserRequest NewUser()
        {
            // The first 12 hex digits of a new Guid make the user name, e-mail and mobile number
            // unique per call. Repeated runs against the same database therefore never hit the
            // taken-name refusal.
            string id = Guid.NewGuid().ToString("N").Substring(0, 12);
            BrilezaClNewUserRequest user = new BrilezaClNewUserRequest() { UserName = "u" + id, Password = "pw", Name = "Ali", Email = id + "@example.com", MobNo = id };
            Assert.True(new BrilezaServiceCommon().RegisterNewUser(user).Isvalid);
            // The code is read from a login with the new credentials, not from the sign-up
            // response.
            user.UserCode = new BrilezaServiceCommon().UserLogin(new BrilezaUserLogin() { UserName = user.UserName, Password = "pw" }).UserCode;
            return user;
        }

        [Fact]
        public void TestMethod_Answers()
        {
            Assert.True(service.TestMethod().Isvalid);
        }

        [Fact]
        public void RegisterDevice_KeepsOneIdPerToken()
        {
            BrilezaCLRequest objRequest = new BrilezaCLRequest() { DeviceToken = Guid.NewGuid().ToString() };
            BrilezaClRegisterDeviceResponse first = service.RegisterDevice(objRequest);
            Assert.True(first.Isvalid);
            Assert.True(first.DeviceId > 0);
            // Registering the same token a second time must return the first DeviceId, not a new
            // one.
            Assert.Equal(first.DeviceId, service.RegisterDevice(objRequest).DeviceId);
        }

        [Fact]
        public void ContactUsRequestUpdate_Saves()
        {
            BrilezaCLResponse obj = service.ContactUsRequestUpdate(new BrilezaCLContactUsRequest() { Name = "Ali", Email = "ali@example.com", ContactNo = "33334444", Message = "AC broken" });
            Assert.Equal("111", obj.ResponseCode);
        }

        [Fact]
        public void SendEmail_GoesThroughMailStandIn()
        {
            BrilezaCLResponse obj = service.SendEmail(new BrilezaCLEmailRequest() { Name = "Ali", Email = "ali@example.com", ContactNo = "33334444", Message = "Hello" });
            Assert.True(obj.Isvalid, obj.ResponseMessage);

            // The display name and attachments a caller sets reach the mail, sent from the mail account.
            string subject = Guid.NewGuid().ToString();
            // The attachment file is named after the random subject, so the log search and the
            // attachment-name check below both pick out this run's mail.
            string path = Path.Combine(Path.GetTempPath(), subject + ".txt");
            File.WriteAllText(path, "Invoice");
            using (EmailSender sender = new EmailSender() { ToAddress = "info@repairhub.example", Subject = subject, Message = "Hi", DisplayName = "RepairHub" })
            {
                sender.AttachmentPaths.Add(path);
                Assert.True(sender.SendInstantMail());
            }
            // The SMTP server appends every message to this log. Splitting at its MESSAGE FOLLOWS
            // markers and taking the last part that contains the subject skips mails from earlier
            // runs.
            string mail = File.ReadAllText("/tmp/aiosmtpd.log").Split(new[] { "MESSAGE FOLLOWS" }, StringSplitOptions.None).Last(m => m.Contains(subject));
            Assert.Contains("From: \"RepairHub\" <app@repairhub.example>", mail);
            Assert.Contains("name=" + subject + ".txt", mail);
        }

        [Fact]
        public async Task SendSMS_CallsGatewayWithMobileAndOtp()
        {
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:8089/");
                listener.Start();
                // Waits on a worker thread for exactly one request, closes its response so the
                // service's call can return, and hands back the URL-decoded path and query.
                Task<string> url = Task.Run(() =>
                {
                    HttpListenerContext ctx = listener.GetContext();
                    ctx.Response.Close();
                    return WebUtility.UrlDecode(ctx.Request.RawUrl);
                });
                BrilezaCLResponse obj = service.SendSMS(new BrilezaCLRequest() { MobNo = "33334444", UserCode = "4821" });
                listener.Stop();
                string calledUrl = await url;
                Assert.True(obj.Isvalid, obj.ResponseMessage);
                // The service puts 973 in front of the mobile number: "33334444" is sent as
                // to=97333334444, and UserCode "4821" travels in the same URL.
                Assert.Contains("to=97333334444", calledUrl);
                Assert.Contains("4821", calledUrl);
            }
        }

        [Fact]
        public void SignUp_RefusesTakenUserName()
        {
            BrilezaClNewUserRequest user = new BrilezaClNewUserRequest() { UserName = Guid.NewGuid().ToString(), Password = "pw", MobNo = Guid.NewGuid().ToString("N").Substring(0, 12) };
            Assert.True(service.VerifyNewUser(user).Isvalid);
            Assert.True(service.RegisterNewUser(user).Isvalid);
            // A new mobile number leaves the user name as the only repeated field, so the "999"
            // answers below come from the taken name.
            user.MobNo = Guid.NewGuid().ToString("N").Substring(0, 12);
            Assert.Equal("999", service.VerifyNewUser(user).ResponseCode);
            Assert.Equal("999", service.RegisterNewUser(user).ResponseCode);
        }

        [Fact]
        public void UserLogin_RefusesWrongPassword()
        {
            BrilezaClNewUserRequest user = NewUser();
            BrilezaCLLoginResponse obj = service.UserLogin(new BrilezaUserLogin() { UserName = user.UserName, Password = "pw" });
            Assert.True(obj.Isvalid);
            Assert.Equal("Member", obj.UserType);
            Assert.Equal("999", service.UserLogin(new BrilezaUserLogin() { UserName = user.UserName, Password = "wrong" }).ResponseCode);
        }

        [Fact]
        public void UserChangePassword_NeedsOldPassword()
        {
            BrilezaClNewUserRequest user = NewUser();
            Assert.Equal("999", service.UserChangePassword(new BrilezaUserLogin() { UserName = user.UserName, Password = "wrong", NewPassword = "x" }).ResponseCode);
            Assert.True(service.UserChangePassword(new BrilezaUserLogin() { UserName = user.UserName, Password = "pw", NewPassword = "pw2" }).Isvalid);
            // After a successful change the old password must stop working.
            Assert.False(service.UserLogin(new BrilezaUserLogin() { UserName = user.UserName, Password = "pw" }).Isvalid);
            Assert.True(service.UserLogin(new BrilezaUserLogin() { UserName = user.UserName, Password = "pw2" }).Isvalid);
        }

        [Fact]
        public void Feedback_IsListedForItsUser()
        {
            string userCode = NewUser().UserCode;
            BrilezaCLFeedbacksAndComplaints objRequest = new BrilezaCLFeedbacksAndComplaints() { UserCode = userCode, FeedBackType = "Complaint", Subject = "Late", Message = "Team came late" };
            Assert.True(service.FeedBacksAndComplaintsUpdate(objRequest).Isvalid);
            // The saved request doubles as the list filter. The user is new, so exactly one entry
            // is expected.
            FinBrileZaWCFEntities.BrileZaCLFeedBackList obj = service.GetFeedBacksAndComplaintList(objRequest);
            Assert.True(obj.Isvalid);
            Assert.Equal("Late", Assert.Single(obj.FeedBacks).Subject);
        }

        [Fact]
        public void GetStaticPageData_RefusesUnknownPage()
        {
            // Relies on an AboutUs page with non-empty content existing in the database; an
            // unknown page name answers "999".
            Assert.False(string.IsNullOrEmpty(service.GetStaticPageData(new BrilezaCLStaticPageDataRequest() { PageName = "AboutUs" }).PageContent));
            Assert.Equal("999", service.GetStaticPageData(new BrilezaCLStaticPageDataRequest() { PageName = "Nope" }).ResponseCode);
        }
    }
}
