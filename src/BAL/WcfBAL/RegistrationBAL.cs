using System;
using RalraDexEntities;

namespace BAL.WcfBAL
{
    public class RegistrationBAL : IDisposable
    {
        public BrilezaNewMemberLoadData GetnewMemberLoadData() { throw new NotImplementedException(); }
        public BrilezaCLResponse ContactMasterUpdte(BrilezaCLMembershipRegistration objRequest) { throw new NotImplementedException(); }
        public BrilezaCLServiceList GetMemberServices(BrilezaCLRequest objRequest) { throw new NotImplementedException(); }
        public BrilezaCLTimeSlotsResponse GetServiceTimeSlots(BrilezaCLTimeSlotRequest objRequest) { throw new NotImplementedException(); }
        public BrilezaCLResponse JobOrderUpdate(BrilezaCLNewAppointment objRequest) { throw new NotImplementedException(); }
        public BrilezaCLResponse EmergencyJobOrderUpdate(BrilezaCLNewAppointment objRequest) { throw new NotImplementedException(); }
        public BrileZaCLMemberList GetMembersList(BrilezaCLRequest objRequest) { throw new NotImplementedException(); }
        public BrilezaCLMemberDetailList GetMembersDetailList(BrilezaCLRequest objRequest) { throw new NotImplementedException(); }
        public BrilezaCLJobRequestsList GetJobRequests(BrilezaCLJobOrderRequest objRequest) { throw new NotImplementedException(); }
        public BrilezaCLJobOrderResponse GetJobOrderDetails(string jobOrderNo) { throw new NotImplementedException(); }
        public BrilezaCLResponse DeleteJobOrder(string jobOrderNo, string lastModifiedBy) { throw new NotImplementedException(); }
        public BrilezaCLTeamsList GetTeams(BrilezaCLRequest objRequest) { throw new NotImplementedException(); }
        public BrilezaCLTeamsJoborderDetailListResponse GetJobOrderList(BrilezaCLTeamsJoborderListRequest objRequest) { throw new NotImplementedException(); }
        public BrilezaCLTeamsJoborderDetailResponse GetJobOrderDetail(BrilezaCLTeamsJoborderDetailRequest objRequest) { throw new NotImplementedException(); }
        public BrilezaCLResponse UpdateJobOrderProcess(BrilezaCLTeamsJoborderDetailRequest objRequest) { throw new NotImplementedException(); }
        public BrileZaCLTeamAdditionalPackageList GetTeamAdditionalPkgList(BrilezaCLTeamAdditionalPackageRequest objRequest) { throw new NotImplementedException(); }
        public BrilezaCLTeamAdditionalPackageData GetTeamAdditionalPkg(BrilezaCLTeamAdditionalPackageRequest objRequest) { throw new NotImplementedException(); }
        public BrilezaCLResponse UpdateAdditionalPkgProcess(BrilezaCLTeamsJoborderDetailRequest objRequest) { throw new NotImplementedException(); }
        public BrileZaCLMemberOutstandingInvoices GetOutStandingInvoiceList(BrilezaCLRequest objRequest) { throw new NotImplementedException(); }

        public void Dispose()
        {
        }
    }
}
