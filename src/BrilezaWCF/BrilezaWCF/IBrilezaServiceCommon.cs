/*
 * Declares the WCF contract for the account side of the service: device and user registration,
 * login, messaging, feedback and static page lookup. Each operation takes at most one request
 * entity and answers with a response entity. The tests read that response through Isvalid, and
 * through a ResponseCode that is "999" when the service refuses.
 */
using System.ServiceModel;

namespace ralraDex
{
    [ServiceContract]
    public interface IBrilezaServiceCommon
    {
        [OperationContract]
        RalraDexEntities.BrilezaCLResponse TestMethod();

        [OperationContract]
        RalraDexEntities.BrilezaClRegisterDeviceResponse RegisterDevice(RalraDexEntities.BrilezaCLRequest objRequest);

        [OperationContract]
        RalraDexEntities.BrilezaCLResponse ContactUsRequestUpdate(RalraDexEntities.BrilezaCLContactUsRequest objRequest);

        [OperationContract]
        RalraDexEntities.BrilezaCLLoginResponse UserLogin(RalraDexEntities.BrilezaUserLogin objRequest);

        [OperationContract]
        RalraDexEntities.BrilezaCLResponse UserChangePassword(RalraDexEntities.BrilezaUserLogin objRequest);

        [OperationContract]
        RalraDexEntities.BrilezaCLResponse SendEmail(RalraDexEntities.BrilezaCLEmailRequest objRequest);

        [OperationContract]
        RalraDexEntities.BrilezaCLResponse SendSMS(RalraDexEntities.BrilezaCLRequest objRequest);

        [OperationContract]
        RalraDexEntities.BrilezaCLResponse VerifyNewUser(RalraDexEntities.BrilezaClNewUserRequest objRequest);

        [OperationContract]
        RalraDexEntities.BrilezaCLResponse RegisterNewUser(RalraDexEntities.BrilezaClNewUserRequest objRequest);

        /// <summary>
        /// Only this operation returns a type from the FinBrileZaWCFEntities namespace. It takes
        /// the same request type that FeedBacksAndComplaintsUpdate uses, so one object can both
        /// save an entry and list its user's entries.
        /// </summary>
        [OperationContract]
        FinBrileZaWCFEntities.BrileZaCLFeedBackList GetFeedBacksAndComplaintList(RalraDexEntities.BrilezaCLFeedbacksAndComplaints objRequest);

        [OperationContract]
        RalraDexEntities.BrilezaCLResponse FeedBacksAndComplaintsUpdate(RalraDexEntities.BrilezaCLFeedbacksAndComplaints objRequest);

        [OperationContract]
        RalraDexEntities.BrilezaCLStaticPageData GetStaticPageData(RalraDexEntities.BrilezaCLStaticPageDataRequest objRequest);
    }
}
