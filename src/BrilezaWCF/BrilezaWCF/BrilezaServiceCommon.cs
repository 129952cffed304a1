/*
 * Exposes service operations that return response entities with Isvalid, ResponseCode and
 * ResponseMessage. Most operations follow one pattern. They fill a BrilezaClLog with the request
 * serialized to JSON, create a CommonBAL in a using block, and return whatever it produces. On any
 * exception they instead return the response built beforehand, marked invalid and carrying the
 * exception text. SendEmail instead builds an HTML message and hands it to EmailSender, and
 * SendSMS fills a URL template obtained from CommonBAL and requests it with WebClient. Before
 * returning, the log record is refilled with the serialized response.
 */
using System;
using System.Web.Script.Serialization;


namespace ralraDex
{
    public class BrilezaServiceCommon : IBrilezaServiceCommon
    {

        public void DoWork()
        {
        }

        /// <summary>
        /// Returns a constant response with Isvalid true and calls no other code, so its result
        /// never depends on the BAL or the database.
        /// </summary>
        public RalraDexEntities.BrilezaCLResponse TestMethod()
        {
            return new RalraDexEntities.BrilezaCLResponse()
            {
                Isvalid = true,
                ResponseCode = "abcd",
                ResponseMessage = "success"
            };
        }

        public RalraDexEntities.BrilezaClRegisterDeviceResponse RegisterDevice(RalraDexEntities.BrilezaCLRequest objRequest)
        {

            // Builds a log record naming this service and method, keyed by the caller's
            // DeviceToken; reading DeviceToken means a null objRequest throws here, before the try
            // block, and so reaches the caller instead of becoming an invalid response.
            RalraDexEntities.BrilezaClLog objLog = new RalraDexEntities.BrilezaClLog();
            objLog.ServiceName = "BrilezaServiceCommon";
            objLog.MethodName = "RegisterDevice";
            objLog.DeviceId = objRequest.DeviceToken;
            // JavaScriptSerializer turns the whole request into a JSON string, so every public
            // property the client sent ends up in LogData.
            string result = new JavaScriptSerializer().Serialize(objRequest);
            objLog.LogData = result;
            objLog.LogType = "Request";

            // This instance is only returned when the BAL call throws before assigning; on success
            // it is replaced by the BAL's own response object.
            RalraDexEntities.BrilezaClRegisterDeviceResponse obj = new RalraDexEntities.BrilezaClRegisterDeviceResponse();
            try
            {
                // A new CommonBAL is made for each call and disposed at the end of the using
                // block, also when the call throws.
                using (BAL.WcfBAL.CommonBAL bal = new BAL.WcfBAL.CommonBAL())
                {
                    obj = bal.RegisterDevice(objRequest);
                }
            }
            catch (Exception ex)
            {
                // Any exception, from the BAL call or from disposing it, becomes a failed response
                // with the exception message and an empty ResponseCode, so the operation returns
                // instead of throwing.
                obj.Isvalid = false;
                obj.ResponseMessage = ex.Message;
                obj.ResponseCode = "";
            }

            // The response is serialized into the same log record, replacing the request JSON and
            // switching LogType to Response.
            string result1 = new JavaScriptSerializer().Serialize(obj);
            objLog.LogData = result1;
            objLog.LogType = "Response";

            return obj;
        }

        /// <summary>
        /// Same log, BAL call and catch pattern as RegisterDevice, delegating to
        /// CommonBAL.ContactUsRequestUpdate.
        /// </summary>
        public RalraDexEntities.BrilezaCLResponse ContactUsRequestUpdate(RalraDexEntities.BrilezaCLContactUsRequest objRequest)
        {

            RalraDexEntities.BrilezaClLog objLog = new RalraDexEntities.BrilezaClLog();
            objLog.ServiceName = "BrilezaServiceCommon";
            objLog.MethodName = "ContactUsRequestUpdate";
            objLog.DeviceId = objRequest.DeviceToken;
            string result = new JavaScriptSerializer().Serialize(objRequest);
            objLog.LogData = result;
            objLog.LogType = "Request";

            RalraDexEntities.BrilezaCLResponse obj = new RalraDexEntities.BrilezaCLResponse();
            try
            {
                using (BAL.WcfBAL.CommonBAL bal = new BAL.WcfBAL.CommonBAL())
                {
                    obj = bal.ContactUsRequestUpdate(objRequest);
                }
            }
            catch (Exception ex)
            {
                obj.Isvalid = false;
                obj.ResponseMessage = ex.Message;
                obj.ResponseCode = "";
            }
            string result1 = new JavaScriptSerializer().Serialize(obj);
            objLog.LogData = result1;
            objLog.LogType = "Response";

            return obj;
        }

        /// <summary>
        /// Delegates to CommonBAL.UserLogin; the whole login request, whatever it holds, is
        /// serialized into LogData first.
        /// </summary>
        public RalraDexEntities.BrilezaCLLoginResponse UserLogin(RalraDexEntities.BrilezaUserLogin objRequest)
        {

            RalraDexEntities.BrilezaClLog objLog = new RalraDexEntities.BrilezaClLog();
            objLog.ServiceName = "BrilezaServiceCommon";
            objLog.MethodName = "UserLogin";
            objLog.DeviceId = objRequest.DeviceToken;
            string result = new JavaScriptSerializer().Serialize(objRequest);
            objLog.LogData = result;
            objLog.LogType = "Request";

            RalraDexEntities.BrilezaCLLoginResponse obj = new RalraDexEntities.BrilezaCLLoginResponse();
            try
            {
                using (BAL.WcfBAL.CommonBAL bal = new BAL.WcfBAL.CommonBAL())
                {
                    obj = bal.UserLogin(objRequest);
                }
            }
            catch (Exception ex)
            {
                obj.Isvalid = false;
                obj.ResponseMessage = ex.Message;
                obj.ResponseCode = "";
            }
            string result1 = new JavaScriptSerializer().Serialize(obj);
            objLog.LogData = result1;
            objLog.LogType = "Response";

            return obj;

        }

        /// <summary>
        /// Takes the same BrilezaUserLogin type as UserLogin but calls CommonBAL.ChangePassword;
        /// failures come back with an empty ResponseCode like the other BAL-backed methods.
        /// </summary>
        public RalraDexEntities.BrilezaCLResponse UserChangePassword(RalraDexEntities.BrilezaUserLogin objRequest)
        {

            RalraDexEntities.BrilezaClLog objLog = new RalraDexEntities.BrilezaClLog();
            objLog.ServiceName = "BrilezaServiceCommon";
            objLog.MethodName = "UserChangePassword";
            objLog.DeviceId = objRequest.DeviceToken;
            string result = new JavaScriptSerializer().Serialize(objRequest);
            objLog.LogData = result;
            objLog.LogType = "Request";

            RalraDexEntities.BrilezaCLResponse obj = new RalraDexEntities.BrilezaCLResponse();
            try
            {
                using (BAL.WcfBAL.CommonBAL bal = new BAL.WcfBAL.CommonBAL())
                {
                    obj = bal.ChangePassword(objRequest);
                }
            }
            catch (Exception ex)
            {
                obj.Isvalid = false;
                obj.ResponseMessage = ex.Message;
                obj.ResponseCode = "";
            }
            string result1 = new JavaScriptSerializer().Serialize(obj);
            objLog.LogData = result1;
            objLog.LogType = "Response";
            return obj;
        }

        /// <summary>
        /// Does not use CommonBAL: it mails the contact details to a fixed recipient through
        /// EmailSender and maps the outcome to code 111 on success and 999 on an exception.
        /// </summary>
        public RalraDexEntities.BrilezaCLResponse SendEmail(RalraDexEntities.BrilezaCLEmailRequest objRequest)
        {

            RalraDexEntities.BrilezaClLog objLog = new RalraDexEntities.BrilezaClLog();
            objLog.ServiceName = "BrilezaServiceCommon";
            objLog.MethodName = "SendEmail";
            objLog.DeviceId = objRequest.DeviceToken;
            string result = new JavaScriptSerializer().Serialize(objRequest);
            objLog.LogData = result;
            objLog.LogType = "Request";

            RalraDexEntities.BrilezaCLResponse obj = new RalraDexEntities.BrilezaCLResponse();
            try
            {



                // EmailSender loads its SMTP settings itself when SendInstantMail runs, so only
                // the message fields are set here.
                using (EmailSender sender = new EmailSender())
                {
                    sender.ToAddress = "info@repairhub.example";
                    sender.CC = "";
                    sender.BCC = "";
                    sender.Subject = "Email Notification From APP ";
                    // The verbatim string keeps its line breaks and indentation inside the HTML
                    // body; the request values fill one heading each, with DeviceId in a smaller
                    // heading at the end.
                    sender.Message = string.Format(@"<h2>Name: {0}</h2>  
                                                      <h2>Email: {1}</h2>  
                                                      <h2>Contact: {2}</h2>  
                                                      <h2>Message: {3}</h2>
                                                      <h6>DeviceId: {4}</h6>", 
                                                      objRequest.Name, objRequest.Email, objRequest.ContactNo, objRequest.Message,objRequest.DeviceId);
                    // DisplayName becomes the display name of the From address, so the mail shows
                    // the requester's email as sender name while the sending address itself comes
                    // from the mail settings.
                    sender.DisplayName = objRequest.Email;
                    // When SendInstantMail returns false, meaning no active mail settings row was
                    // found, obj is returned as newly constructed with none of these fields set.
                    if (sender.SendInstantMail())
                    {
                        obj.Isvalid = true;
                        obj.ResponseMessage = "Thank you for contacting RepairHub. You will get the response as soon as possible. ";
                        obj.ResponseCode = "111";
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from EmailSender, such as a failed SMTP send or a bad port value,
                // give ResponseCode 999, unlike the empty code used by the BAL-backed methods.
                obj.Isvalid = false;
                obj.ResponseMessage = ex.Message;
                obj.ResponseCode = "999";
            }
            string result1 = new JavaScriptSerializer().Serialize(obj);
            objLog.LogData = result1;
            objLog.LogType = "Response";
            return obj;
        }

        /// <summary>
        /// Sends an OTP text by filling the URL template that CommonBAL supplies and requesting it
        /// with an HTTP GET; the reply is only written to the user log.
        /// </summary>
        public RalraDexEntities.BrilezaCLResponse SendSMS(RalraDexEntities.BrilezaCLRequest objRequest)
        {


            RalraDexEntities.BrilezaClLog objLog = new RalraDexEntities.BrilezaClLog();
            objLog.ServiceName = "BrilezaServiceCommon";
            objLog.MethodName = "SendSMS";
            objLog.DeviceId = objRequest.DeviceToken;
            string result = new JavaScriptSerializer().Serialize(objRequest);
            objLog.LogData = result;
            objLog.LogType = "Request";

            // These are static members of BAL.LoginUserInfo set to fixed values before the BAL is
            // created; being static, they are shared by every request handled in the process.
            BAL.LoginUserInfo.CompId = "001";
            BAL.LoginUserInfo.SiteId = "site1";
            BAL.LoginUserInfo.UserId = "admin";  

            RalraDexEntities.BrilezaCLResponse obj = new RalraDexEntities.BrilezaCLResponse();
            try
            {
                using (BAL.WcfBAL.CommonBAL bal = new BAL.WcfBAL.CommonBAL())
                {
                    // The template is expected to contain <MESSAGE> and <MOBILENO>; Replace leaves
                    // the URL unchanged if one is missing, and a null template makes the next line
                    // throw into the outer catch.
                    string url = bal.GetSMSLink();

                    // The OTP text is escaped for use in a URL, e.g. UserCode 4821 gives
                    // Please%20note%20your%20OTP%3A%204821.
                    url = url.Replace("<MESSAGE>",Uri.EscapeDataString(String.Format("Please note your OTP: {0}", objRequest.UserCode)));
                    // The number is prefixed with 973 before escaping: MobNo 33123456 becomes
                    // 97333123456.
                    url = url.Replace("<MOBILENO>", Uri.EscapeDataString("973" + objRequest.MobNo));

                    using (System.Net.WebClient wc = new System.Net.WebClient())
                    {
                        // This inner catch swallows any error from the HTTP request and only logs
                        // its message, so a failed send still produces Isvalid true and code 111
                        // below.
                        try
                        {
                            string res = wc.DownloadString(url);
                            BAL.CFunc.WriteUserLog("SMS Sending", "0", "0", String.Format("Mob: {0}, Result: {1}", objRequest.MobNo, res));

                        }
                        catch (Exception ex)
                        {
                            BAL.CFunc.WriteUserLog("SMS Sending", "0", "0", String.Format("Mob: {0}, Result: {1}", objRequest.MobNo, ex.Message));
                        }
                    } 

                    obj.Isvalid = true;
                    obj.ResponseMessage = "Ok";
                    obj.ResponseCode = "111";

                }
            }
            catch (Exception ex)
            {
                // Only failures outside the HTTP request reach here, such as GetSMSLink throwing
                // or returning null.
                obj.Isvalid = false;
                obj.ResponseMessage = ex.Message;
                obj.ResponseCode = "";

            }
            string result1 = new JavaScriptSerializer().Serialize(obj);
            objLog.LogData = result1;
            objLog.LogType = "Response";

            return obj;
        }

        /// <summary>
        /// Delegates to CommonBAL.VerifyNewUser with the usual log, call and catch steps.
        /// </summary>
        public RalraDexEntities.BrilezaCLResponse VerifyNewUser(RalraDexEntities.BrilezaClNewUserRequest objRequest)
        {


            RalraDexEntities.BrilezaClLog objLog = new RalraDexEntities.BrilezaClLog();
            objLog.ServiceName = "BrilezaServiceCommon";
            objLog.MethodName = "VerifyNewUser";
            objLog.DeviceId = objRequest.DeviceToken;
            string result = new JavaScriptSerializer().Serialize(objRequest);
            objLog.LogData = result;
            objLog.LogType = "Request";

            RalraDexEntities.BrilezaCLResponse obj = new RalraDexEntities.BrilezaCLResponse();
            try
            {
                using (BAL.WcfBAL.CommonBAL bal = new BAL.WcfBAL.CommonBAL())
                {
                    obj = bal.VerifyNewUser(objRequest);
                }
            }
            catch (Exception ex)
            {
                obj.Isvalid = false;
                obj.ResponseMessage = ex.Message;
                obj.ResponseCode = "";
            }
            string result1 = new JavaScriptSerializer().Serialize(obj);
            objLog.LogData = result1;
            objLog.LogType = "Response";

            return obj;
        }

        /// <summary>
        /// Delegates to CommonBAL.RegisterNewUser; takes the same BrilezaClNewUserRequest type as
        /// VerifyNewUser.
        /// </summary>
        public RalraDexEntities.BrilezaCLResponse RegisterNewUser(RalraDexEntities.BrilezaClNewUserRequest objRequest)
        {



            RalraDexEntities.BrilezaClLog objLog = new RalraDexEntities.BrilezaClLog();
            objLog.ServiceName = "BrilezaServiceCommon";
            objLog.MethodName = "RegisterNewUser";
            objLog.DeviceId = objRequest.DeviceToken;
            string result = new JavaScriptSerializer().Serialize(objRequest);
            objLog.LogData = result;
            objLog.LogType = "Request";

            RalraDexEntities.BrilezaCLResponse obj = new RalraDexEntities.BrilezaCLResponse();
            try
            {
                using (BAL.WcfBAL.CommonBAL bal = new BAL.WcfBAL.CommonBAL())
                {
                    obj = bal.RegisterNewUser(objRequest);
                }
            }
            catch (Exception ex)
            {
                obj.Isvalid = false;
                obj.ResponseMessage = ex.Message;
                obj.ResponseCode = "";
            }
            string result1 = new JavaScriptSerializer().Serialize(obj);
            objLog.LogData = result1;
            objLog.LogType = "Response";

            return obj;
        }

        /// <summary>
        /// Returns a FinBrileZaWCFEntities list type rather than a RalraDexEntities one; it still
        /// has Isvalid, ResponseMessage and ResponseCode, which the catch block fills on failure.
        /// </summary>
        public FinBrileZaWCFEntities.BrileZaCLFeedBackList GetFeedBacksAndComplaintList(RalraDexEntities.BrilezaCLFeedbacksAndComplaints objRequest)
        {


            RalraDexEntities.BrilezaClLog objLog = new RalraDexEntities.BrilezaClLog();
            objLog.ServiceName = "BrilezaServiceCommon";
            objLog.MethodName = "GetFeedBacksAndComplaintList";
            objLog.DeviceId = objRequest.DeviceToken;
            string result = new JavaScriptSerializer().Serialize(objRequest);
            objLog.LogData = result;
            objLog.LogType = "Request";

            FinBrileZaWCFEntities.BrileZaCLFeedBackList obj = new FinBrileZaWCFEntities.BrileZaCLFeedBackList();
            try
            {
                using (BAL.WcfBAL.CommonBAL bal = new BAL.WcfBAL.CommonBAL())
                {
                    obj = bal.GetFeedbackList(objRequest);
                }
            }
            catch (Exception ex)
            {
                obj.Isvalid = false;
                obj.ResponseMessage = ex.Message;
                obj.ResponseCode = "";
            }
            string result1 = new JavaScriptSerializer().Serialize(obj);
            objLog.LogData = result1;
            objLog.LogType = "Response";
            return obj;
        }


        /// <summary>
        /// Delegates to CommonBAL.FeedBacksAndComplaintsUpdate with the same request type used by
        /// GetFeedBacksAndComplaintList.
        /// </summary>
        public RalraDexEntities.BrilezaCLResponse FeedBacksAndComplaintsUpdate(RalraDexEntities.BrilezaCLFeedbacksAndComplaints objRequest)
        {
            RalraDexEntities.BrilezaClLog objLog = new RalraDexEntities.BrilezaClLog();
            objLog.ServiceName = "BrilezaServiceCommon";
            objLog.MethodName = "FeedBacksAndComplaintsUpdate";
            objLog.DeviceId = objRequest.DeviceToken;
            string result = new JavaScriptSerializer().Serialize(objRequest);
            objLog.LogData = result;
            objLog.LogType = "Request";

            RalraDexEntities.BrilezaCLResponse obj = new RalraDexEntities.BrilezaCLResponse();
            
            try
            {
                using (BAL.WcfBAL.CommonBAL bal = new BAL.WcfBAL.CommonBAL())
                {
                    obj = bal.FeedBacksAndComplaintsUpdate(objRequest);
                }
            }
            catch (Exception ex)
            {
                obj.Isvalid = false;
                obj.ResponseMessage = ex.Message;
                obj.ResponseCode = "";
            }
            string result1 = new JavaScriptSerializer().Serialize(obj);
            objLog.LogData = result1;
            objLog.LogType = "Response";

            return obj;
        }


        /// <summary>
        /// Delegates to CommonBAL.GetStaticPageData; on failure the returned object is the empty
        /// one built before the try, marked invalid.
        /// </summary>
        public RalraDexEntities.BrilezaCLStaticPageData GetStaticPageData(RalraDexEntities.BrilezaCLStaticPageDataRequest objRequest)
        {


            RalraDexEntities.BrilezaClLog objLog = new RalraDexEntities.BrilezaClLog();
            objLog.ServiceName = "BrilezaServiceCommon";
            objLog.MethodName = "GetStaticPageData";
            objLog.DeviceId = objRequest.DeviceToken;
            string result = new JavaScriptSerializer().Serialize(objRequest);
            objLog.LogData = result;
            objLog.LogType = "Request";

            RalraDexEntities.BrilezaCLStaticPageData obj = new RalraDexEntities.BrilezaCLStaticPageData();
            try
            {
                using (BAL.WcfBAL.CommonBAL bal = new BAL.WcfBAL.CommonBAL())
                {
                    obj = bal.GetStaticPageData(objRequest);
                }
            }
            catch (Exception ex)
            {
                obj.Isvalid = false;
                obj.ResponseMessage = ex.Message;
                obj.ResponseCode = "";
            }
            string result1 = new JavaScriptSerializer().Serialize(obj);
            objLog.LogData = result1;
            objLog.LogType = "Response";

            return obj;

        }



        
    }
    

}
