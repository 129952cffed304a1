/*
 * Integration tests for BrilezaServiceMember covering member registration, appointment booking
 * with time slots, emergency orders, team assignment and additional packages billed as invoices.
 * Each scenario starts from NewMember, which signs up a fresh user through
 * BrilezaServiceCommonTests.NewUser and registers one member. Book then creates a job order and
 * reads its number back. Several requests reuse the UserCode field to carry a job order number
 * instead of a user code.
 */
using System;
using RalraDexEntities;
using Xunit;

namespace ralraDex.Tests
{
    public class BrilezaServiceMemberTests
    {
        private readonly BrilezaServiceMember service = new BrilezaServiceMember();

        // A fresh user with one registered member: the request carries the user's code, ContactId the member.
        private BrilezaCLNewAppointment NewMember()
        {
            string userCode = BrilezaServiceCommonTests.NewUser().UserCode;
            // AreaCode "MAN" and MembershipType "GLD" must be among the lookups that
            // GetNewMemberLoadData returns, as the registration test checks.
            Assert.True(service.ContactMasterUpdte(new BrilezaCLMembershipRegistration() { UserCode = userCode, Name = "Sara", MobNo = "36660000", Email = "sara@example.com", AreaCode = "MAN", Address = "Road 12", MembershipType = "GLD" }).Isvalid);
            // The user is new, so the member list holds exactly the one member just saved.
            int contactId = Assert.Single(service.GettMembersList(new BrilezaCLRequest() { UserCode = userCode }).Members).ContactId;
            // ServiceId 2 is the service the job order details test expects to be named
            // "Plumbing".
            return new BrilezaCLNewAppointment() { UserCode = userCode, ContactId = contactId, ServiceId = 2, SlotId = 3, JobDate = "2027-03-01", Remarks = "Leak" };
        }

        // Books a job order for the member and returns its number, read back from the user's job requests.
        private int Book(BrilezaCLNewAppointment objRequest)
        {
            Assert.True(service.JobOrderUpdate(objRequest).Isvalid);
            // Index 0 is taken because the user is new and has only this order.
            return service.GetJobRequests(new BrilezaCLJobOrderRequest() { UserCode = objRequest.UserCode }).JobRequests[0].JobOrderNo;
        }

        [Fact]
        public void Registration_OffersLookupsAndSavesMember()
        {
            BrilezaNewMemberLoadData obj = service.GetNewMemberLoadData(new BrilezaCLRequest());
            Assert.Contains(obj.Areas, a => a.Code == "MAN");
            Assert.Contains(obj.MembershipTypes, m => m.Code == "GLD");
            Assert.True(NewMember().ContactId > 0);
        }

        [Fact]
        public void GetMembersDetailList_GivesTheUsersMembers()
        {
            BrilezaCLNewAppointment member = NewMember();
            BrilezaCLMemberDetail detail = Assert.Single(service.GetMembersDetailList(new BrilezaCLRequest() { UserCode = member.UserCode }).Members);
            Assert.Equal(member.ContactId, detail.ContactId);
            Assert.Equal("Road 12", detail.Address);
        }

        [Fact]
        public void Booking_BookedSlotLeavesTheListUntilDeleted()
        {
            Assert.Equal(2, service.GetMemberServices(new BrilezaCLRequest()).Services.Count);
            BrilezaCLNewAppointment objRequest = NewMember();
            objRequest.ServiceId = 1;
            objRequest.SlotId = 1;
            // A random day 1 to 3000 days ahead makes it unlikely that an earlier run already
            // booked slot 1 of service 1 on that date.
            objRequest.JobDate = DateTime.Today.AddDays(1 + new Random().Next(3000)).ToString("yyyy-MM-dd");
            BrilezaCLTimeSlotRequest slots = new BrilezaCLTimeSlotRequest() { ServiceId = 1, JobDate = objRequest.JobDate };
            Assert.Contains(service.GetServiceTimeSlots(slots).TimeSlots, s => s.SlotId == 1);
            string jobOrderNo = Book(objRequest).ToString();
            // Once booked, slot 1 drops out of service 1's list for that date. The next line shows
            // that service 2 still offers it, so slots are taken per service and date.
            Assert.DoesNotContain(service.GetServiceTimeSlots(slots).TimeSlots, s => s.SlotId == 1);
            Assert.Contains(service.GetServiceTimeSlots(new BrilezaCLTimeSlotRequest() { ServiceId = 2, JobDate = objRequest.JobDate }).TimeSlots, s => s.SlotId == 1);
            // DeleteJobOrder takes the job order number as a string in UserCode. Afterwards the
            // freed slot is offered again.
            Assert.True(service.DeleteJobOrder(new BrilezaCLJobOrderRequest() { UserCode = jobOrderNo, LastModifiedBy = "sara" }).Isvalid);
            Assert.Contains(service.GetServiceTimeSlots(slots).TimeSlots, s => s.SlotId == 1);
        }

        [Fact]
        public void EmergencyJobOrderUpdate_BooksTodayWithoutSlot()
        {
            BrilezaCLNewAppointment objRequest = NewMember();
            BrilezaCLResponse obj = service.EmergencyJobOrderUpdate(objRequest);
            Assert.True(obj.Isvalid, obj.ResponseMessage);
            BrilezaCLJobOrder order = Assert.Single(service.GetJobRequests(new BrilezaCLJobOrderRequest() { UserCode = objRequest.UserCode }).JobRequests);
            // The response message names the new job order number.
            Assert.Contains(order.JobOrderNo.ToString(), obj.ResponseMessage);
            Assert.True(order.IsEmergency);
            // The job date is today and no slot name is set, even though NewMember's request
            // carried JobDate 2027-03-01 and SlotId 3.
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), order.JobDate);
            Assert.Null(order.SlotName);
        }

        [Fact]
        public void JobRequests_DeletedOrderLeavesTheList()
        {
            BrilezaCLNewAppointment objRequest = NewMember();
            string jobOrderNo = Book(objRequest).ToString();
            // GetJobOrderDetails also reads the job order number from UserCode.
            BrilezaCLJobOrderResponse details = service.GetJobOrderDetails(new BrilezaCLRequest() { UserCode = jobOrderNo });
            Assert.Equal("New", details.JobOrder.Status);
            Assert.Equal("Plumbing", details.JobOrder.ServiceName);
            Assert.True(service.DeleteJobOrder(new BrilezaCLJobOrderRequest() { UserCode = jobOrderNo, LastModifiedBy = "sara" }).Isvalid);
            // Deleting marks the order "Deleted" and keeps it readable by number, while
            // GetJobRequests leaves it out.
            Assert.Equal("Deleted", service.GetJobOrderDetails(new BrilezaCLRequest() { UserCode = jobOrderNo }).JobOrder.Status);
            Assert.Empty(service.GetJobRequests(new BrilezaCLJobOrderRequest() { UserCode = objRequest.UserCode }).JobRequests);
            // Job order number "0" matches no order and answers "999".
            Assert.Equal("999", service.GetJobOrderDetails(new BrilezaCLRequest() { UserCode = "0" }).ResponseCode);
        }

        [Fact]
        public void TeamWork_TakesOrderAndRefusesItsDelete()
        {
            Assert.Equal(2, service.GetTeams(new BrilezaCLRequest()).Teams.Count);
            int jobOrderNo = Book(NewMember());
            // A newly booked order is listed for team 2 before any assignment.
            Assert.Contains(service.GetJobOrderList(new BrilezaCLTeamsJoborderListRequest() { TeamId = 2 }).JobOrders, j => j.JobOrderNo == jobOrderNo);
            BrilezaCLTeamsJoborderDetailRequest objRequest = new BrilezaCLTeamsJoborderDetailRequest() { JobOrderNo = jobOrderNo, TeamId = 1, Status = "Assigned", Remarks = "On the way", LastModifiedBy = "teamA" };
            Assert.Equal("Sara", service.GetJobOrderDetail(objRequest).Member.Name);
            Assert.True(service.UpdateJobOrderProcess(objRequest).Isvalid);
            // Assigning the order to team 1 removes it from team 2's list.
            Assert.DoesNotContain(service.GetJobOrderList(new BrilezaCLTeamsJoborderListRequest() { TeamId = 2 }).JobOrders, j => j.JobOrderNo == jobOrderNo);
            Assert.Equal("Assigned", service.GetJobOrderDetail(objRequest).JobOrder.Status);
            // Once an order has moved to "Assigned", the member can no longer delete it.
            Assert.Equal("999", service.DeleteJobOrder(new BrilezaCLJobOrderRequest() { UserCode = jobOrderNo.ToString(), LastModifiedBy = "sara" }).ResponseCode);
        }

        [Fact]
        public void AdditionalPackage_BecomesOutstandingInvoice()
        {
            Assert.Equal(2, service.GetTeamAdditionalPackageList(new BrilezaCLTeamAdditionalPackageRequest()).Packages.Count);
            BrilezaCLTeamAdditionalPackage package = service.GetTeamAdditionalPackage(new BrilezaCLTeamAdditionalPackageRequest() { PackageId = 1 }).Package;
            // PackageId 0 matches no package, both when reading it here and when attaching it to
            // an order below.
            Assert.Equal("999", service.GetTeamAdditionalPackage(new BrilezaCLTeamAdditionalPackageRequest() { PackageId = 0 }).ResponseCode);
            BrilezaCLNewAppointment member = NewMember();
            int jobOrderNo = Book(member);
            Assert.Equal("999", service.UpdateAdditionalPkgProcess(new BrilezaCLTeamsJoborderDetailRequest() { JobOrderNo = jobOrderNo, PackageId = 0 }).ResponseCode);
            Assert.True(service.UpdateAdditionalPkgProcess(new BrilezaCLTeamsJoborderDetailRequest() { JobOrderNo = jobOrderNo, PackageId = 1 }).Isvalid);
            // Attaching package 1 to the booked order gives the member's user one outstanding
            // invoice for that order. It is priced at the package amount, with nothing paid yet.
            BrilezaCLInvoice invoice = Assert.Single(service.GetOutstandingInvoices(new BrilezaCLRequest() { UserCode = member.UserCode }).Invoices);
            Assert.Equal(jobOrderNo, invoice.JobOrderNo);
            Assert.Equal(package.Amount, invoice.Amount);
            Assert.Equal(0m, invoice.PaidAmount);
        }
    }
}
