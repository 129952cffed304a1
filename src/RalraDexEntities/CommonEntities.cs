/*
 * Plain data-transfer classes with no behaviour of their own. Request classes derive from
 * BrilezaCLRequest, so each carries its device token, numeric device id, user code and mobile
 * number. Result classes derive from BrilezaCLResponse, so each carries a validity flag plus a
 * code and a message. BrilezaClLog stands outside both hierarchies.
 */
namespace RalraDexEntities
{
    public class BrilezaCLResponse
    {
        /// <summary>
        /// As a bool it reads false until something assigns it, so a response that is created but
        /// never filled in reports itself as not valid.
        /// </summary>
        public bool Isvalid { get; set; }
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
    }

    public class BrilezaClLog
    {
        public string ServiceName { get; set; }
        public string MethodName { get; set; }
        /// <summary>
        /// DeviceId is a string here, whereas BrilezaCLRequest and BrilezaClRegisterDeviceResponse
        /// hold it as an int, so a value moved between them must be converted.
        /// </summary>
        public string DeviceId { get; set; }
        public string LogData { get; set; }
        public string LogType { get; set; }
    }

    public class BrilezaCLRequest
    {
        public string DeviceToken { get; set; }
        public int DeviceId { get; set; }
        public string UserCode { get; set; }
        public string MobNo { get; set; }
    }

    public class BrilezaClRegisterDeviceResponse : BrilezaCLResponse
    {
        /// <summary>
        /// This int DeviceId has the same type as BrilezaCLRequest.DeviceId, so the value can be
        /// copied straight into later requests.
        /// </summary>
        public int DeviceId { get; set; }
    }

    public class BrilezaCLContactUsRequest : BrilezaCLRequest
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string ContactNo { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// It declares nothing of its own. It therefore has exactly the fields of
    /// BrilezaCLContactUsRequest, including the inherited request fields, and differs from it only
    /// by type.
    /// </summary>
    public class BrilezaCLEmailRequest : BrilezaCLContactUsRequest
    {
    }

    /// <summary>
    /// Besides its own UserName, it inherits UserCode and the other request fields, so a user code
    /// and a user name travel together on the same object.
    /// </summary>
    public class BrilezaUserLogin : BrilezaCLRequest
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string NewPassword { get; set; }
    }

    public class BrilezaCLLoginResponse : BrilezaCLResponse
    {
        public string UserCode { get; set; }
        public string Name { get; set; }
        public string UserType { get; set; }
        public int TeamId { get; set; }
    }

    public class BrilezaClNewUserRequest : BrilezaCLRequest
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class BrilezaCLFeedbacksAndComplaints : BrilezaCLRequest
    {
        public string FeedBackType { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
    }

    public class BrilezaCLStaticPageDataRequest : BrilezaCLRequest
    {
        public string PageName { get; set; }
    }

    public class BrilezaCLStaticPageData : BrilezaCLResponse
    {
        public string PageContent { get; set; }
    }
}
