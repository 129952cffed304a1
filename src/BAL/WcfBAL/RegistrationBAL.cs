/*
 * Business logic for the member service: member lookups and sign-up, service and time-slot lists,
 * job orders through their life cycle, team work lists, add-on packages billed as invoices, and
 * outstanding invoice lists. Each method opens its own DBConnMgr, runs MySQL text commands and
 * maps rows with CFunc.ToList into a response marked Isvalid true with code 111, or 999 where a
 * lookup finds nothing or an update touches no row. Job orders start as 'New'; 'Deleted' is a soft
 * state that hides an order from lists and frees its slot. The two shared SELECT prefixes keep job
 * order reads and member detail reads on the same columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalraDexEntities;

namespace BAL.WcfBAL
{
    public class RegistrationBAL : IDisposable
    {
        /// <summary>
        /// The inner join on Services drops orders whose service row is missing, while the left
        /// join on TimeSlots keeps emergency orders, which have no slot, with a null SlotName. The
        /// trailing space lets callers append a WHERE clause directly.
        /// </summary>
        private const string JobOrderSelect = "SELECT j.JobOrderNo, j.ContactId, j.TeamId, s.ServiceName, DATE_FORMAT(j.JobDate, '%Y-%m-%d') AS JobDate, t.SlotName, j.Status, j.Remarks, j.IsEmergency FROM JobOrders j JOIN Services s ON s.ServiceId=j.ServiceId LEFT JOIN TimeSlots t ON t.SlotId=j.SlotId ";
        /// <summary>
        /// Also ends in a space so a WHERE clause can follow; used by the member detail list and by
        /// the member part of GetJobOrderDetail.
        /// </summary>
        private const string MemberSelect = "SELECT ContactId, Name, MobNo, Email, AreaCode, Address, MembershipType FROM ContactMaster ";

        /// <summary>
        /// Takes no request; the area and membership type lists are read in turn over the one
        /// connection, each ordered by code.
        /// </summary>
        public BrilezaNewMemberLoadData GetnewMemberLoadData()
        {
            BrilezaNewMemberLoadData obj = new BrilezaNewMemberLoadData() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Ok" };
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                db.CreateQuery("SELECT Code, Description FROM Lookups WHERE LookupType='Area' ORDER BY Code", DAL.CmdType.Text);
                obj.Areas = CFunc.ToList<BrilezaCLLookup>(db.ExecuteDataTable());
                db.CreateQuery("SELECT Code, Description FROM Lookups WHERE LookupType='MembershipType' ORDER BY Code", DAL.CmdType.Text);
                obj.MembershipTypes = CFunc.ToList<BrilezaCLLookup>(db.ExecuteDataTable());
            }
            return obj;
        }

        /// <summary>
        /// Adds a contact owned by the requesting UserCode, which GetMembersList and
        /// GetMembersDetailList then return by that UserCode.
        /// </summary>
        public BrilezaCLResponse ContactMasterUpdte(BrilezaCLMembershipRegistration objRequest)
        {
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                db.CreateQuery("INSERT INTO ContactMaster (UserCode, Name, MobNo, Email, AreaCode, Address, MembershipType) VALUES (@UserCode, @Name, @MobNo, @Email, @AreaCode, @Address, @MembershipType)", DAL.CmdType.Text);
                db.AddParameter("@UserCode", objRequest.UserCode);
                db.AddParameter("@Name", objRequest.Name);
                db.AddParameter("@MobNo", objRequest.MobNo);
                db.AddParameter("@Email", objRequest.Email);
                db.AddParameter("@AreaCode", objRequest.AreaCode);
                db.AddParameter("@Address", objRequest.Address);
                db.AddParameter("@MembershipType", objRequest.MembershipType);
                db.ExecuteNonQuery();
            }
            return new BrilezaCLResponse() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Member registered" };
        }

        public BrileZaCLMemberList GetMembersList(BrilezaCLRequest objRequest)
        {
            BrileZaCLMemberList obj = new BrileZaCLMemberList() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Ok" };
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                // Id and name only; GetMembersDetailList returns the full rows for the same user.
                db.CreateQuery("SELECT ContactId, Name FROM ContactMaster WHERE UserCode=@UserCode ORDER BY ContactId", DAL.CmdType.Text);
                db.AddParameter("@UserCode", objRequest.UserCode);
                obj.Members = CFunc.ToList<BrilezaCLMember>(db.ExecuteDataTable());
            }
            return obj;
        }

        public BrilezaCLMemberDetailList GetMembersDetailList(BrilezaCLRequest objRequest)
        {
            BrilezaCLMemberDetailList obj = new BrilezaCLMemberDetailList() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Ok" };
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                db.CreateQuery(MemberSelect + "WHERE UserCode=@UserCode ORDER BY ContactId", DAL.CmdType.Text);
                db.AddParameter("@UserCode", objRequest.UserCode);
                obj.Members = CFunc.ToList<BrilezaCLMemberDetail>(db.ExecuteDataTable());
            }
            return obj;
        }

        /// <summary>
        /// Returns all services whatever the request holds.
        /// </summary>
        public BrilezaCLServiceList GetMemberServices(BrilezaCLRequest objRequest)
        {
            BrilezaCLServiceList obj = new BrilezaCLServiceList() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Ok" };
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                db.CreateQuery("SELECT ServiceId, ServiceName FROM Services ORDER BY ServiceId", DAL.CmdType.Text);
                obj.Services = CFunc.ToList<BrilezaCLService>(db.ExecuteDataTable());
            }
            return obj;
        }

        public BrilezaCLTimeSlotsResponse GetServiceTimeSlots(BrilezaCLTimeSlotRequest objRequest)
        {
            BrilezaCLTimeSlotsResponse obj = new BrilezaCLTimeSlotsResponse() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Ok" };
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                // Returns slots not taken by a live order for the same service and date; e.g. with
                // slots 1, 2 and 3 and one non-deleted order in slot 2, it returns 1 and 3, and
                // deleting that order frees slot 2 again. The IS NOT NULL filter matters because
                // emergency orders store a NULL slot, and a NULL in a NOT IN list makes the test
                // unknown for every slot, which would return none.
                db.CreateQuery("SELECT SlotId, SlotName FROM TimeSlots WHERE SlotId NOT IN (SELECT SlotId FROM JobOrders WHERE ServiceId=@ServiceId AND JobDate=@JobDate AND Status<>'Deleted' AND SlotId IS NOT NULL) ORDER BY SlotId", DAL.CmdType.Text);
                db.AddParameter("@ServiceId", objRequest.ServiceId);
                db.AddParameter("@JobDate", objRequest.JobDate);
                obj.TimeSlots = CFunc.ToList<BrilezaCLTimeSlot>(db.ExecuteDataTable());
            }
            return obj;
        }

        public BrilezaCLResponse JobOrderUpdate(BrilezaCLNewAppointment objRequest)
        {
            return SaveJobOrder(objRequest, false);
        }

        public BrilezaCLResponse EmergencyJobOrderUpdate(BrilezaCLNewAppointment objRequest)
        {
            return SaveJobOrder(objRequest, true);
        }

        /// <summary>
        /// Emergency orders ignore the requested date and slot: they are dated today in yyyy-MM-dd
        /// form and stored with a NULL slot, so they never block a slot in GetServiceTimeSlots.
        /// Every new order starts in status 'New', the only state DeleteJobOrder accepts.
        /// </summary>
        private BrilezaCLResponse SaveJobOrder(BrilezaCLNewAppointment objRequest, bool isEmergency)
        {
            object jobOrderNo;
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                // LAST_INSERT_ID reads the id generated on the same connection, so the INSERT and
                // SELECT must stay in this one command; the scalar it returns becomes the order
                // number in the reply.
                db.CreateQuery("INSERT INTO JobOrders (UserCode, ContactId, ServiceId, JobDate, SlotId, IsEmergency, Remarks, Status) VALUES (@UserCode, @ContactId, @ServiceId, @JobDate, @SlotId, @IsEmergency, @Remarks, 'New'); SELECT LAST_INSERT_ID()", DAL.CmdType.Text);
                db.AddParameter("@UserCode", objRequest.UserCode);
                db.AddParameter("@ContactId", objRequest.ContactId);
                db.AddParameter("@ServiceId", objRequest.ServiceId);
                db.AddParameter("@JobDate", isEmergency ? DateTime.Today.ToString("yyyy-MM-dd") : objRequest.JobDate);
                // The cast to object lets the conditional mix DBNull with the slot value.
                db.AddParameter("@SlotId", isEmergency ? (object)DBNull.Value : objRequest.SlotId);
                db.AddParameter("@IsEmergency", isEmergency);
                db.AddParameter("@Remarks", objRequest.Remarks);
                jobOrderNo = db.ExecuteScalar();
            }
            return new BrilezaCLResponse() { Isvalid = true, ResponseCode = "111", ResponseMessage = String.Format("Job order {0} created", jobOrderNo) };
        }

        public BrilezaCLJobRequestsList GetJobRequests(BrilezaCLJobOrderRequest objRequest)
        {
            BrilezaCLJobRequestsList obj = new BrilezaCLJobRequestsList() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Ok" };
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                // The user's own orders, newest first, with soft-deleted ones left out.
                db.CreateQuery(JobOrderSelect + "WHERE j.UserCode=@UserCode AND j.Status<>'Deleted' ORDER BY j.JobOrderNo DESC", DAL.CmdType.Text);
                db.AddParameter("@UserCode", objRequest.UserCode);
                obj.JobRequests = CFunc.ToList<BrilezaCLJobOrder>(db.ExecuteDataTable());
            }
            return obj;
        }

        /// <summary>
        /// Takes the order number as text and applies no status filter, so a deleted order is still
        /// returned; an unknown number gives 999 rather than an empty success.
        /// </summary>
        public BrilezaCLJobOrderResponse GetJobOrderDetails(string jobOrderNo)
        {
            List<BrilezaCLJobOrder> orders;
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                db.CreateQuery(JobOrderSelect + "WHERE j.JobOrderNo=@JobOrderNo", DAL.CmdType.Text);
                db.AddParameter("@JobOrderNo", jobOrderNo);
                orders = CFunc.ToList<BrilezaCLJobOrder>(db.ExecuteDataTable());
            }
            if (orders.Count == 0)
            {
                return new BrilezaCLJobOrderResponse() { Isvalid = false, ResponseCode = "999", ResponseMessage = "Job order not found" };
            }
            return new BrilezaCLJobOrderResponse() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Ok", JobOrder = orders[0] };
        }

        public BrilezaCLResponse DeleteJobOrder(string jobOrderNo, string lastModifiedBy)
        {
            int rows;
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                // A soft delete that only applies to orders still in 'New'; zero rows covers both
                // an unknown number and an order that has moved on, and both get the same message.
                // The modifier and the time of change are recorded.
                db.CreateQuery("UPDATE JobOrders SET Status='Deleted', LastModifiedBy=@LastModifiedBy, LastModifiedDate=NOW() WHERE JobOrderNo=@JobOrderNo AND Status='New'", DAL.CmdType.Text);
                db.AddParameter("@LastModifiedBy", lastModifiedBy);
                db.AddParameter("@JobOrderNo", jobOrderNo);
                rows = db.ExecuteNonQuery();
            }
            if (rows == 0)
            {
                return new BrilezaCLResponse() { Isvalid = false, ResponseCode = "999", ResponseMessage = "Only a new job order can be deleted" };
            }
            return new BrilezaCLResponse() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Job order deleted" };
        }

        /// <summary>
        /// Lists every team whatever the request holds.
        /// </summary>
        public BrilezaCLTeamsList GetTeams(BrilezaCLRequest objRequest)
        {
            BrilezaCLTeamsList obj = new BrilezaCLTeamsList() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Ok" };
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                db.CreateQuery("SELECT TeamId, TeamName FROM Teams ORDER BY TeamId", DAL.CmdType.Text);
                obj.Teams = CFunc.ToList<BrilezaCLTeam>(db.ExecuteDataTable());
            }
            return obj;
        }

        public BrilezaCLTeamsJoborderDetailListResponse GetJobOrderList(BrilezaCLTeamsJoborderListRequest objRequest)
        {
            BrilezaCLTeamsJoborderDetailListResponse obj = new BrilezaCLTeamsJoborderDetailListResponse() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Ok" };
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                // A team sees orders assigned to it plus unassigned ones with a NULL TeamId, so
                // unassigned work shows in every team's list until UpdateJobOrderProcess sets a
                // team.
                db.CreateQuery(JobOrderSelect + "WHERE j.Status<>'Deleted' AND (j.TeamId=@TeamId OR j.TeamId IS NULL) ORDER BY j.JobOrderNo DESC", DAL.CmdType.Text);
                db.AddParameter("@TeamId", objRequest.TeamId);
                obj.JobOrders = CFunc.ToList<BrilezaCLJobOrder>(db.ExecuteDataTable());
            }
            return obj;
        }

        public BrilezaCLTeamsJoborderDetailResponse GetJobOrderDetail(BrilezaCLTeamsJoborderDetailRequest objRequest)
        {
            // Reuses GetJobOrderDetails and copies its status fields, so a missing order yields
            // the same 999 reply here.
            BrilezaCLJobOrderResponse objOrder = GetJobOrderDetails(objRequest.JobOrderNo.ToString());
            BrilezaCLTeamsJoborderDetailResponse obj = new BrilezaCLTeamsJoborderDetailResponse() { Isvalid = objOrder.Isvalid, ResponseCode = objOrder.ResponseCode, ResponseMessage = objOrder.ResponseMessage, JobOrder = objOrder.JobOrder };
            if (obj.Isvalid)
            {
                using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
                {
                    // The member is fetched only for a found order; FirstOrDefault leaves Member
                    // null when the order's contact has no row.
                    db.CreateQuery(MemberSelect + "WHERE ContactId=@ContactId", DAL.CmdType.Text);
                    db.AddParameter("@ContactId", obj.JobOrder.ContactId);
                    obj.Member = CFunc.ToList<BrilezaCLMemberDetail>(db.ExecuteDataTable()).FirstOrDefault();
                }
            }
            return obj;
        }

        public BrilezaCLResponse UpdateJobOrderProcess(BrilezaCLTeamsJoborderDetailRequest objRequest)
        {
            int rows;
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                // Overwrites team, status and remarks in one step for any order not soft-deleted;
                // zero rows covers both an unknown and a deleted order, and both are reported as
                // not found.
                db.CreateQuery("UPDATE JobOrders SET TeamId=@TeamId, Status=@Status, Remarks=@Remarks, LastModifiedBy=@LastModifiedBy, LastModifiedDate=NOW() WHERE JobOrderNo=@JobOrderNo AND Status<>'Deleted'", DAL.CmdType.Text);
                db.AddParameter("@TeamId", objRequest.TeamId);
                db.AddParameter("@Status", objRequest.Status);
                db.AddParameter("@Remarks", objRequest.Remarks);
                db.AddParameter("@LastModifiedBy", objRequest.LastModifiedBy);
                db.AddParameter("@JobOrderNo", objRequest.JobOrderNo);
                rows = db.ExecuteNonQuery();
            }
            if (rows == 0)
            {
                return new BrilezaCLResponse() { Isvalid = false, ResponseCode = "999", ResponseMessage = "Job order not found" };
            }
            return new BrilezaCLResponse() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Job order updated" };
        }

        /// <summary>
        /// Returns all add-on packages whatever the request holds.
        /// </summary>
        public BrileZaCLTeamAdditionalPackageList GetTeamAdditionalPkgList(BrilezaCLTeamAdditionalPackageRequest objRequest)
        {
            BrileZaCLTeamAdditionalPackageList obj = new BrileZaCLTeamAdditionalPackageList() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Ok" };
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                db.CreateQuery("SELECT PackageId, PackageName, Amount FROM AdditionalPackages ORDER BY PackageId", DAL.CmdType.Text);
                obj.Packages = CFunc.ToList<BrilezaCLTeamAdditionalPackage>(db.ExecuteDataTable());
            }
            return obj;
        }

        /// <summary>
        /// Single-package lookup by PackageId, answering 999 when none matches.
        /// </summary>
        public BrilezaCLTeamAdditionalPackageData GetTeamAdditionalPkg(BrilezaCLTeamAdditionalPackageRequest objRequest)
        {
            List<BrilezaCLTeamAdditionalPackage> packages;
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                db.CreateQuery("SELECT PackageId, PackageName, Amount FROM AdditionalPackages WHERE PackageId=@PackageId", DAL.CmdType.Text);
                db.AddParameter("@PackageId", objRequest.PackageId);
                packages = CFunc.ToList<BrilezaCLTeamAdditionalPackage>(db.ExecuteDataTable());
            }
            if (packages.Count == 0)
            {
                return new BrilezaCLTeamAdditionalPackageData() { Isvalid = false, ResponseCode = "999", ResponseMessage = "Package not found" };
            }
            return new BrilezaCLTeamAdditionalPackageData() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Ok", Package = packages[0] };
        }

        public BrilezaCLResponse UpdateAdditionalPkgProcess(BrilezaCLTeamsJoborderDetailRequest objRequest)
        {
            int rows;
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                // The comma join pairs the order with the package, so one invoice row is written
                // only when both ids exist and none otherwise, which the zero-row check reports.
                // The invoice takes the package name and amount, today's date and a paid amount of
                // zero; e.g. a package with Amount 500 yields an invoice owing 500.
                db.CreateQuery("INSERT INTO Invoices (UserCode, JobOrderNo, Description, InvoiceDate, Amount, PaidAmount) SELECT j.UserCode, j.JobOrderNo, p.PackageName, CURDATE(), p.Amount, 0 FROM JobOrders j, AdditionalPackages p WHERE j.JobOrderNo=@JobOrderNo AND p.PackageId=@PackageId", DAL.CmdType.Text);
                db.AddParameter("@JobOrderNo", objRequest.JobOrderNo);
                db.AddParameter("@PackageId", objRequest.PackageId);
                rows = db.ExecuteNonQuery();
            }
            if (rows == 0)
            {
                return new BrilezaCLResponse() { Isvalid = false, ResponseCode = "999", ResponseMessage = "Job order or package not found" };
            }
            return new BrilezaCLResponse() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Package added" };
        }

        public BrileZaCLMemberOutstandingInvoices GetOutStandingInvoiceList(BrilezaCLRequest objRequest)
        {
            BrileZaCLMemberOutstandingInvoices obj = new BrileZaCLMemberOutstandingInvoices() { Isvalid = true, ResponseCode = "111", ResponseMessage = "Ok" };
            using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
            {
                // Lists the user's invoices that still have a balance, in invoice number order; an
                // invoice of 500 with 200 paid is listed, and one with 500 paid is not.
                db.CreateQuery("SELECT InvoiceNo, JobOrderNo, Description, DATE_FORMAT(InvoiceDate, '%Y-%m-%d') AS InvoiceDate, Amount, PaidAmount FROM Invoices WHERE UserCode=@UserCode AND PaidAmount<Amount ORDER BY InvoiceNo", DAL.CmdType.Text);
                db.AddParameter("@UserCode", objRequest.UserCode);
                obj.Invoices = CFunc.ToList<BrilezaCLInvoice>(db.ExecuteDataTable());
            }
            return obj;
        }

        /// <summary>
        /// Holds no state: each method disposes the connection it opened, so there is nothing to
        /// release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
