/*
 * Data-transfer classes for lookups, membership registration, services and time slots,
 * appointments, job orders, teams, additional packages and invoices, with no behaviour of their
 * own. Request classes derive from BrilezaCLRequest. Result classes derive from BrilezaCLResponse
 * and wrap the shared validity flag, code and message around either a list or a single nested
 * object. Integer keys such as ContactId, ServiceId, SlotId, TeamId, JobOrderNo and PackageId
 * recur across several classes.
 */
using System.Collections.Generic;

namespace RalraDexEntities
{
    public class BrilezaNewMemberLoadData : BrilezaCLResponse
    {
        /// <summary>
        /// No list property in this file has an initializer, so each one is null rather than empty
        /// until it is assigned, and readers of a response must allow for that.
        /// </summary>
        public List<BrilezaCLLookup> Areas { get; set; }
        public List<BrilezaCLLookup> MembershipTypes { get; set; }
    }

    public class BrilezaCLLookup
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }

    public class BrilezaCLMembershipRegistration : BrilezaCLRequest
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string AreaCode { get; set; }
        public string Address { get; set; }
        public string MembershipType { get; set; }
    }

    public class BrilezaCLServiceList : BrilezaCLResponse
    {
        public List<BrilezaCLService> Services { get; set; }
    }

    public class BrilezaCLService
    {
        public int ServiceId { get; set; }
        public string ServiceName { get; set; }
    }

    public class BrilezaCLTimeSlotRequest : BrilezaCLRequest
    {
        public int ServiceId { get; set; }
        /// <summary>
        /// JobDate is a plain string, so its type enforces no date format. The same string form
        /// appears on BrilezaCLNewAppointment and BrilezaCLJobOrder.
        /// </summary>
        public string JobDate { get; set; }
    }

    public class BrilezaCLTimeSlotsResponse : BrilezaCLResponse
    {
        public List<BrilezaCLTimeSlot> TimeSlots { get; set; }
    }

    public class BrilezaCLTimeSlot
    {
        public int SlotId { get; set; }
        public string SlotName { get; set; }
    }

    public class BrilezaCLNewAppointment : BrilezaCLRequest
    {
        /// <summary>
        /// Each int id defaults to 0 when the sender leaves it unset, so 0 cannot be told apart
        /// from a missing value.
        /// </summary>
        public int ContactId { get; set; }
        public int ServiceId { get; set; }
        public int SlotId { get; set; }
        public string JobDate { get; set; }
        public string Remarks { get; set; }
    }

    public class BrileZaCLMemberList : BrilezaCLResponse
    {
        public List<BrilezaCLMember> Members { get; set; }
    }

    public class BrilezaCLMember
    {
        public int ContactId { get; set; }
        public string Name { get; set; }
    }

    public class BrilezaCLMemberDetailList : BrilezaCLResponse
    {
        public List<BrilezaCLMemberDetail> Members { get; set; }
    }

    /// <summary>
    /// It inherits ContactId and Name from BrilezaCLMember, so a detail record can be used wherever
    /// a plain member is expected.
    /// </summary>
    public class BrilezaCLMemberDetail : BrilezaCLMember
    {
        public string MobNo { get; set; }
        public string Email { get; set; }
        public string AreaCode { get; set; }
        public string Address { get; set; }
        public string MembershipType { get; set; }
    }

    /// <summary>
    /// It adds only LastModifiedBy to the shared request fields.
    /// </summary>
    public class BrilezaCLJobOrderRequest : BrilezaCLRequest
    {
        public string LastModifiedBy { get; set; }
    }

    /// <summary>
    /// It holds ServiceName and SlotName rather than the ServiceId and SlotId sent in
    /// BrilezaCLNewAppointment, so those ids are not carried back on a job order.
    /// </summary>
    public class BrilezaCLJobOrder
    {
        public int JobOrderNo { get; set; }
        public int ContactId { get; set; }
        public int TeamId { get; set; }
        public string ServiceName { get; set; }
        public string JobDate { get; set; }
        public string SlotName { get; set; }
        public string Status { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// IsEmergency reads false unless it is set.
        /// </summary>
        public bool IsEmergency { get; set; }
    }

    public class BrilezaCLJobRequestsList : BrilezaCLResponse
    {
        public List<BrilezaCLJobOrder> JobRequests { get; set; }
    }

    public class BrilezaCLJobOrderResponse : BrilezaCLResponse
    {
        public BrilezaCLJobOrder JobOrder { get; set; }
    }

    public class BrilezaCLTeamsList : BrilezaCLResponse
    {
        public List<BrilezaCLTeam> Teams { get; set; }
    }

    public class BrilezaCLTeam
    {
        public int TeamId { get; set; }
        public string TeamName { get; set; }
    }

    public class BrilezaCLTeamsJoborderListRequest : BrilezaCLRequest
    {
        public int TeamId { get; set; }
    }

    /// <summary>
    /// It holds the same BrilezaCLJobOrder items as BrilezaCLJobRequestsList, but under the
    /// property name JobOrders instead of JobRequests.
    /// </summary>
    public class BrilezaCLTeamsJoborderDetailListResponse : BrilezaCLResponse
    {
        public List<BrilezaCLJobOrder> JobOrders { get; set; }
    }

    /// <summary>
    /// It combines a job order number and a team id with Status, Remarks, PackageId and
    /// LastModifiedBy in one request. Any int left unset stays 0.
    /// </summary>
    public class BrilezaCLTeamsJoborderDetailRequest : BrilezaCLRequest
    {
        public int JobOrderNo { get; set; }
        public int TeamId { get; set; }
        public int PackageId { get; set; }
        public string Status { get; set; }
        public string Remarks { get; set; }
        public string LastModifiedBy { get; set; }
    }

    /// <summary>
    /// It pairs one job order with one member detail in a single result, and either one is null
    /// until it is assigned.
    /// </summary>
    public class BrilezaCLTeamsJoborderDetailResponse : BrilezaCLResponse
    {
        public BrilezaCLJobOrder JobOrder { get; set; }
        public BrilezaCLMemberDetail Member { get; set; }
    }

    public class BrilezaCLTeamAdditionalPackageRequest : BrilezaCLRequest
    {
        public int PackageId { get; set; }
    }

    public class BrileZaCLTeamAdditionalPackageList : BrilezaCLResponse
    {
        public List<BrilezaCLTeamAdditionalPackage> Packages { get; set; }
    }

    public class BrilezaCLTeamAdditionalPackage
    {
        public int PackageId { get; set; }
        public string PackageName { get; set; }
        /// <summary>
        /// Amount is a decimal, so adding package prices stays exact in base ten rather than
        /// picking up the rounding that double would introduce.
        /// </summary>
        public decimal Amount { get; set; }
    }

    public class BrilezaCLTeamAdditionalPackageData : BrilezaCLResponse
    {
        public BrilezaCLTeamAdditionalPackage Package { get; set; }
    }

    public class BrileZaCLMemberOutstandingInvoices : BrilezaCLResponse
    {
        public List<BrilezaCLInvoice> Invoices { get; set; }
    }

    public class BrilezaCLInvoice
    {
        public int InvoiceNo { get; set; }
        public int JobOrderNo { get; set; }
        public string Description { get; set; }
        public string InvoiceDate { get; set; }
        /// <summary>
        /// Amount and PaidAmount are stored as separate decimals and the class keeps no remainder.
        /// A balance, for example 150.00 minus 100.00 giving 50.00, must be computed by whoever
        /// reads the invoice.
        /// </summary>
        public decimal Amount { get; set; }
        public decimal PaidAmount { get; set; }
    }
}
