/*
 * WCF service contract for the member service, which the host exposes over WebHttpBinding with
 * JSON responses. With no WebGet or WebInvoke attributes, each operation is served as a POST at
 * the service address plus the operation name, so these method names are part of the URI clients
 * call. Every operation takes a single request object, which the default bare body style requires,
 * and returns a response type carrying Isvalid, ResponseCode and ResponseMessage.
 */
using System.ServiceModel;
using RalraDexEntities;

namespace ralraDex
{
    [ServiceContract]
    public interface IBrilezaServiceMember
    {
        [OperationContract]
        BrilezaNewMemberLoadData GetNewMemberLoadData(BrilezaCLRequest objRequest);

        [OperationContract]
        BrilezaCLResponse ContactMasterUpdte(BrilezaCLMembershipRegistration objRequest);

        [OperationContract]
        BrilezaCLServiceList GetMemberServices(BrilezaCLRequest objRequest);

        [OperationContract]
        BrilezaCLTimeSlotsResponse GetServiceTimeSlots(BrilezaCLTimeSlotRequest objRequest);

        [OperationContract]
        BrilezaCLResponse JobOrderUpdate(BrilezaCLNewAppointment objRequest);

        [OperationContract]
        BrilezaCLResponse EmergencyJobOrderUpdate(BrilezaCLNewAppointment objRequest);

        /// <summary>
        /// The path follows this spelling, so renaming the method moves the endpoint clients call.
        /// </summary>
        [OperationContract]
        BrileZaCLMemberList GettMembersList(BrilezaCLRequest objRequest);

        [OperationContract]
        BrilezaCLMemberDetailList GetMembersDetailList(BrilezaCLRequest objRequest);

        [OperationContract]
        BrilezaCLJobRequestsList GetJobRequests(BrilezaCLJobOrderRequest objRequest);

        [OperationContract]
        BrilezaCLJobOrderResponse GetJobOrderDetails(BrilezaCLRequest objRequest);

        [OperationContract]
        BrilezaCLResponse DeleteJobOrder(BrilezaCLJobOrderRequest objRequest);

        [OperationContract]
        BrilezaCLTeamsList GetTeams(BrilezaCLRequest objRequest);

        [OperationContract]
        BrilezaCLTeamsJoborderDetailListResponse GetJobOrderList(BrilezaCLTeamsJoborderListRequest objRequest);

        [OperationContract]
        BrilezaCLTeamsJoborderDetailResponse GetJobOrderDetail(BrilezaCLTeamsJoborderDetailRequest objRequest);

        [OperationContract]
        BrilezaCLResponse UpdateJobOrderProcess(BrilezaCLTeamsJoborderDetailRequest objRequest);

        [OperationContract]
        BrileZaCLTeamAdditionalPackageList GetTeamAdditionalPackageList(BrilezaCLTeamAdditionalPackageRequest objRequest);

        [OperationContract]
        BrilezaCLTeamAdditionalPackageData GetTeamAdditionalPackage(BrilezaCLTeamAdditionalPackageRequest objRequest);

        [OperationContract]
        BrilezaCLResponse UpdateAdditionalPkgProcess(BrilezaCLTeamsJoborderDetailRequest objRequest);

        [OperationContract]
        BrileZaCLMemberOutstandingInvoices GetOutstandingInvoices(BrilezaCLRequest objRequest);
    }
}
