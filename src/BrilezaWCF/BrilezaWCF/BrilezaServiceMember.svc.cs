/*
 * Exposes a service endpoint in which almost every operation wraps exactly one call on
 * RegistrationBAL in the same way. It fills a BrilezaClLog with the service name, method name and
 * usually the caller's device token, serializes the request to JSON, calls the matching
 * RegistrationBAL method inside a using block, then serializes whatever response came back. When
 * the BAL call throws, the method returns the default-constructed response object with Isvalid set
 * to false and the exception message copied in. The class keeps no fields, so calls share no state
 * and each one builds its own BAL, log object and serializers. ContactMasterUpdte is the only
 * method that passes its request and response JSON to CommonBAL.LogData.
 */
using System;
using System.ServiceModel;
using BAL.WcfBAL;
using RalraDexEntities;

namespace ralraDex
{
    /// <summary>
    /// Service implementation of IBrilezaServiceMember whose operations act as thin adapters: they
    /// turn BAL exceptions into response objects and leave all data access and business rules to
    /// RegistrationBAL.
    /// </summary>
    public class BrilezaServiceMember : IBrilezaServiceMember
    {
        /// <summary>
        /// Has an empty body, so a call returns at once with no effect and touches no BAL or log.
        /// </summary>
        public void DoWork()
        {
        }

        /// <summary>
        /// Returns the lookup data for a new member from RegistrationBAL.GetnewMemberLoadData. The
        /// request is used only for the log record and is not passed to the BAL.
        /// </summary>
        public BrilezaNewMemberLoadData GetNewMemberLoadData(BrilezaCLRequest objRequest)
        {
           // A fresh log object is built on every call. The same LogData and LogType fields are
           // reused for the request first and then overwritten with the response.
           BrilezaClLog log = new BrilezaClLog();
           log.ServiceName = "BrilezaServiceMember"; log.MethodName = "GetnewMemberLoadData";
           // Runs before the try block, so a null objRequest throws NullReferenceException here
           // and leaves the method instead of becoming an Isvalid=false response.
           log.DeviceId = objRequest.DeviceToken;
           // JavaScriptSerializer writes the public properties of the request as JSON. A new
           // serializer instance is created for each use rather than shared.
           string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
           log.LogData = input; log.LogType = "Request";
            // Created up front so the catch block has an object to fill. When the BAL call
            // succeeds, this instance is replaced by the one the BAL returns.
            BrilezaNewMemberLoadData objClLoadData = new BrilezaNewMemberLoadData();
            try
            {
                // The using block disposes the BAL when the call ends, including when it throws,
                // so each request opens and releases its own BAL resources.
                using (RegistrationBAL objBAL = new RegistrationBAL())
                {
                    // If the BAL returns null, no exception is raised, the catch is skipped, and
                    // null is serialized and returned to the caller.
                    objClLoadData =  objBAL.GetnewMemberLoadData();
                }
            }
            catch (Exception ex)
            {
                // Reached only when the BAL call throws. The assignment above never completed, so
                // the default-constructed object from before the try is what gets marked invalid
                // here. ResponseCode is cleared to an empty string.
                objClLoadData.Isvalid = false;
                objClLoadData.ResponseMessage = ex.Message;
                objClLoadData.ResponseCode = "";
            }
            // The response is serialized after the catch, so the JSON reflects either the BAL
            // result or the error object built above.
            string output = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objClLoadData);
            log.LogData = output; log.LogType = "Response";
            // The caller receives the response object itself, not the JSON string, and WCF handles
            // serialization on the wire.
            return objClLoadData;
        }

        /// <summary>
        /// Passes the whole membership registration request to RegistrationBAL.ContactMasterUpdte
        /// and returns its BrilezaCLResponse, handling errors the same way as the other operations.
        /// </summary>
        public BrilezaCLResponse ContactMasterUpdte(BrilezaCLMembershipRegistration objRequest)
        {
            BrilezaClLog log = new BrilezaClLog();
            log.ServiceName = "BrilezaServiceMember"; log.MethodName = "ContactMasterUpdte";
            log.DeviceId = objRequest.DeviceToken;
            string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
            log.LogData = input; log.LogType = "Request";
            // Writes the request JSON through CommonBAL.LogData before the BAL call runs, so the
            // request is recorded even if the update later throws.
            CommonBAL.LogData(log.LogType, log.LogData);
            BrilezaCLResponse objClResponse = new BrilezaCLResponse();
            try
            {
                using (RegistrationBAL objBAL = new RegistrationBAL())
                {
                    // The result replaces the pre-built response only on success. On an exception,
                    // the catch below fills that pre-built object instead.
                    objClResponse =  objBAL.ContactMasterUpdte(objRequest);
                }
            }
            catch (Exception ex)
            {
                objClResponse.Isvalid = false;
                objClResponse.ResponseMessage = ex.Message;
                objClResponse.ResponseCode = "";
            }
            string output = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objClResponse);
            log.LogData = output; log.LogType = "Response";
            // Logs the response JSON after the catch, so both successful results and Isvalid=false
            // error responses are recorded.
            CommonBAL.LogData(log.LogType, log.LogData);
            return objClResponse;
        }

        /// <summary>
        /// Returns the member's services by passing the whole BrilezaCLRequest to
        /// RegistrationBAL.GetMemberServices.
        /// </summary>
        public BrilezaCLServiceList GetMemberServices(BrilezaCLRequest objRequest)
        {
            BrilezaClLog log = new BrilezaClLog();
            log.ServiceName = "BrilezaServiceMember"; log.MethodName = "GetMemberServices";
            log.DeviceId = objRequest.DeviceToken;
            string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
            log.LogData = input; log.LogType = "Request";
            BrilezaCLServiceList objClLoadData = new BrilezaCLServiceList();
            try
            {
                using (RegistrationBAL objBAL = new RegistrationBAL())
                {
                    // Selecting the member from fields of objRequest is left to the BAL; this
                    // layer does not check them.
                    objClLoadData =  objBAL.GetMemberServices(objRequest);
                }
            }
            catch (Exception ex)
            {
                objClLoadData.Isvalid = false;
                objClLoadData.ResponseMessage = ex.Message;
                objClLoadData.ResponseCode = "";
            }
            string output = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objClLoadData);
            log.LogData = output; log.LogType = "Response";
            return objClLoadData;
        }

        /// <summary>
        /// Fetches the available time slots for a service by passing the BrilezaCLTimeSlotRequest
        /// on to RegistrationBAL.GetServiceTimeSlots.
        /// </summary>
        public BrilezaCLTimeSlotsResponse GetServiceTimeSlots(BrilezaCLTimeSlotRequest objRequest)
        {
            BrilezaClLog log = new BrilezaClLog();
            log.ServiceName = "BrilezaServiceMember"; log.MethodName = "GetServiceTimeSlots";
            log.DeviceId = objRequest.DeviceToken;
            string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
            log.LogData = input; log.LogType = "Request";
            BrilezaCLTimeSlotsResponse objClServiceTimeSlots = new BrilezaCLTimeSlotsResponse();
            try
            {
                using (RegistrationBAL objBAL = new RegistrationBAL())
                {
                    // Any validation of the slot request, such as its dates or service, is up to
                    // the BAL, because this method forwards the request unchanged.
                    objClServiceTimeSlots =  objBAL.GetServiceTimeSlots(objRequest);
                }
            }
            catch (Exception ex)
            {
                objClServiceTimeSlots.Isvalid = false;
                objClServiceTimeSlots.ResponseMessage = ex.Message;
                objClServiceTimeSlots.ResponseCode = "";
            }
            string output = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objClServiceTimeSlots);
            log.LogData = output; log.LogType = "Response";
            return objClServiceTimeSlots;
        }

        /// <summary>
        /// Creates or updates a job order from a BrilezaCLNewAppointment by calling
        /// RegistrationBAL.JobOrderUpdate, and returns the BAL's response unchanged.
        /// </summary>
        public BrilezaCLResponse JobOrderUpdate(BrilezaCLNewAppointment objRequest)
        {
            BrilezaClLog log = new BrilezaClLog();
            log.ServiceName = "BrilezaServiceMember"; log.MethodName = "JobOrderUpdate";
            log.DeviceId = objRequest.DeviceToken;
            string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
            log.LogData = input; log.LogType = "Request";

            BrilezaCLResponse objClResponse = new BrilezaCLResponse();
            try
            {
                using (RegistrationBAL objBAL = new RegistrationBAL())
                {
                    // A BAL exception becomes Isvalid=false with the exception message as
                    // ResponseMessage and an empty ResponseCode.
                    objClResponse =  objBAL.JobOrderUpdate(objRequest);
                }
            }
            catch (Exception ex)
            {
                objClResponse.Isvalid = false;
                objClResponse.ResponseMessage = ex.Message;
                objClResponse.ResponseCode = "";
            }
            string output = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objClResponse);
            log.LogData = output; log.LogType = "Response";
            return objClResponse;
        }


        /// <summary>
        /// Takes the same BrilezaCLNewAppointment type as JobOrderUpdate but sends it to
        /// RegistrationBAL.EmergencyJobOrderUpdate. The response and error shape are identical.
        /// </summary>
        public BrilezaCLResponse EmergencyJobOrderUpdate(BrilezaCLNewAppointment objRequest)
        {
            BrilezaClLog log = new BrilezaClLog();
            log.ServiceName = "BrilezaServiceMember"; log.MethodName = "EmergencyJobOrderUpdate";
            log.DeviceId = objRequest.DeviceToken;
            string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
            log.LogData = input; log.LogType = "Request";

            BrilezaCLResponse objClResponse = new BrilezaCLResponse();
            try
            {
                using (RegistrationBAL objBAL = new RegistrationBAL())
                {
                    // Apart from the BAL method called and the log method name, this matches
                    // JobOrderUpdate step for step.
                    objClResponse = objBAL.EmergencyJobOrderUpdate(objRequest);
                }
            }
            catch (Exception ex)
            {
                objClResponse.Isvalid = false;
                objClResponse.ResponseMessage = ex.Message;
                objClResponse.ResponseCode = "";
            }
            string output = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objClResponse);
            log.LogData = output; log.LogType = "Response";
            return objClResponse;
        }

        /// <summary>
        /// Returns the member list for the requesting user. The method is exposed as
        /// GettMembersList but calls RegistrationBAL.GetMembersList.
        /// </summary>
        public BrileZaCLMemberList GettMembersList(BrilezaCLRequest objRequest)
        {
            BrilezaClLog log = new BrilezaClLog();
            log.ServiceName = "BrilezaServiceMember"; log.MethodName = "GettMembersList";
            log.DeviceId = objRequest.DeviceToken;
            string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
            log.LogData = input; log.LogType = "Request";

            BrileZaCLMemberList objLoadData = new BrileZaCLMemberList();
            try
            {
               using (RegistrationBAL objRegBAL = new RegistrationBAL())
                {
                    // The list is built entirely by the BAL. On an exception, the empty default
                    // BrileZaCLMemberList is returned with Isvalid false.
                    objLoadData = objRegBAL.GetMembersList(objRequest);
                }
            }
            catch (Exception ex)
            {
                objLoadData.Isvalid = false;
                objLoadData.ResponseMessage = ex.Message;
                objLoadData.ResponseCode = "";
            }
            string output = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objLoadData);
            log.LogData = output; log.LogType = "Response";
            return objLoadData;

        }

        /// <summary>
        /// Returns detailed member records by forwarding the request to
        /// RegistrationBAL.GetMembersDetailList.
        /// </summary>
        public BrilezaCLMemberDetailList GetMembersDetailList(BrilezaCLRequest objRequest)
        {
            BrilezaClLog log = new BrilezaClLog();
            log.ServiceName = "BrilezaServiceMember";
            log.MethodName = "GetMembersDetailList";
            log.DeviceId = objRequest.DeviceToken;
            string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
            log.LogData = input; log.LogType = "Request";

            BrilezaCLMemberDetailList objLoadData = new BrilezaCLMemberDetailList();
            try
            {
                using (RegistrationBAL objRegBAL = new RegistrationBAL())
                {
                    // Follows the same pattern as GettMembersList but returns
                    // BrilezaCLMemberDetailList.
                    objLoadData = objRegBAL.GetMembersDetailList(objRequest);
                }
            }
            catch (Exception ex)
            {
                objLoadData.Isvalid = false;
                objLoadData.ResponseMessage = ex.Message;
                objLoadData.ResponseCode = "";
            }
            string output = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objLoadData);
            log.LogData = output;
            log.LogType = "Response";
            return objLoadData;
        }

        /// <summary>
        /// Lists job requests for a BrilezaCLJobOrderRequest by calling
        /// RegistrationBAL.GetJobRequests.
        /// </summary>
        public BrilezaCLJobRequestsList GetJobRequests(BrilezaCLJobOrderRequest objRequest)
        {
            BrilezaClLog log = new BrilezaClLog();
            log.ServiceName = "BrilezaServiceMember"; log.MethodName = "GetJobRequests";
            // This request type is not read for a device token, so the log record here carries no
            // DeviceId.
            string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
            log.LogData = input; log.LogType = "Request";
            BrilezaCLJobRequestsList joborderlist = new BrilezaCLJobRequestsList();
            try
            {
                using (RegistrationBAL objRegBAL = new RegistrationBAL())
                {
                    joborderlist = objRegBAL.GetJobRequests(objRequest);
                }
            }
            catch (Exception ex)
            {
                joborderlist.Isvalid = false;
                joborderlist.ResponseMessage = ex.Message;
                joborderlist.ResponseCode = "";
            }
            string output = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(joborderlist);
            log.LogData = output; log.LogType = "Response";
            return joborderlist;
        }

        /// <summary>
        /// Returns one job order's details. Only objRequest.UserCode reaches the BAL, so no other
        /// field of the request affects the lookup.
        /// </summary>
        public BrilezaCLJobOrderResponse GetJobOrderDetails(BrilezaCLRequest objRequest)
        {
            BrilezaClLog log = new BrilezaClLog();
            log.ServiceName = "BrilezaServiceMember"; log.MethodName = "GetJobOrderDetails";
            string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
            log.LogData = input; log.LogType = "Request";
            BrilezaCLJobOrderResponse joborderDetails = new BrilezaCLJobOrderResponse();
            try
            {
                using (RegistrationBAL objRegBAL = new RegistrationBAL())
                {
                    // UserCode is passed straight through. A null or unknown code is left for the
                    // BAL to handle or report.
                    joborderDetails = objRegBAL.GetJobOrderDetails(objRequest.UserCode);
                }
            }
            catch (Exception ex)
            {
                joborderDetails.Isvalid = false;
                joborderDetails.ResponseMessage = ex.Message;
                joborderDetails.ResponseCode = "";
            }
            string output = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(joborderDetails);
            log.LogData = output; log.LogType = "Response";
            return joborderDetails;

        }

        /// <summary>
        /// Deletes a job order identified by UserCode and records LastModifiedBy as the user making
        /// the change.
        /// </summary>
        public BrilezaCLResponse DeleteJobOrder(BrilezaCLJobOrderRequest objRequest)
        {
            BrilezaClLog log = new BrilezaClLog();
            log.ServiceName = "BrilezaServiceMember"; log.MethodName = "DeleteJobOrder";
            string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
            log.LogData = input; log.LogType = "Request";
            // There is no try/catch here, so an exception from the BAL or from disposal propagates
            // out of the method instead of being turned into an Isvalid=false response.
            using (RegistrationBAL objRegBAL = new RegistrationBAL())
            {
                // The return inside the using block evaluates the BAL call first, then disposes
                // the BAL before control leaves the method.
                return objRegBAL.DeleteJobOrder(objRequest.UserCode, objRequest.LastModifiedBy);
            }

        }

        /// <summary>
        /// Returns the teams list from RegistrationBAL.GetTeams for the given request.
        /// </summary>
        public BrilezaCLTeamsList GetTeams(BrilezaCLRequest objRequest)
        {
            BrilezaClLog log = new BrilezaClLog();
            log.ServiceName = "BrilezaServiceMember"; log.MethodName = "GetTeams";
            // Reads DeviceId and converts it with ToString, whereas the other methods use
            // DeviceToken. A null DeviceId throws here, before the try block.
            log.DeviceId = objRequest.DeviceId.ToString();
            string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
            log.LogData = input; log.LogType = "Request";
            BrilezaCLTeamsList objLoadData = new BrilezaCLTeamsList();
            try
            {
                using (RegistrationBAL objRegBAL = new RegistrationBAL())
                {
                    objLoadData = objRegBAL.GetTeams(objRequest);
                }
            }
            catch (Exception ex)
            {
                objLoadData.Isvalid = false;
                objLoadData.ResponseMessage = ex.Message;
                objLoadData.ResponseCode = "";
            }
            string output = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objLoadData);
            log.LogData = output; log.LogType = "Response";
            return objLoadData;
        }

        /// <summary>
        /// Returns a team's job order list by passing BrilezaCLTeamsJoborderListRequest to
        /// RegistrationBAL.GetJobOrderList.
        /// </summary>
        public BrilezaCLTeamsJoborderDetailListResponse GetJobOrderList(BrilezaCLTeamsJoborderListRequest objRequest)
        {
            BrilezaClLog log = new BrilezaClLog();
            log.ServiceName = "BrilezaServiceMember";
            log.MethodName = "GetJobOrderList";
            log.DeviceId = objRequest.DeviceToken;
            string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
            log.LogData = input; log.LogType = "Request";
            BrilezaCLTeamsJoborderDetailListResponse objLoadData = new BrilezaCLTeamsJoborderDetailListResponse();
            try
            {
                using (RegistrationBAL objRegBAL = new RegistrationBAL())
                {
                    // The result type carries detail rows. Filtering by team or status is decided
                    // by the BAL from the request fields.
                    objLoadData = objRegBAL.GetJobOrderList(objRequest);
                }
            }
            catch (Exception ex)
            {
                objLoadData.Isvalid = false;
                objLoadData.ResponseMessage = ex.Message;
                objLoadData.ResponseCode = "";
            }
            string output = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objLoadData);
            log.LogData = output; log.LogType = "Response";
            return objLoadData;
        }

        /// <summary>
        /// Returns one job order's detail for a team via RegistrationBAL.GetJobOrderDetail. Note
        /// this is the singular Detail, distinct from GetJobOrderDetails above.
        /// </summary>
        public BrilezaCLTeamsJoborderDetailResponse GetJobOrderDetail(BrilezaCLTeamsJoborderDetailRequest objRequest)
        {
            BrilezaClLog log = new BrilezaClLog();
            log.ServiceName = "BrilezaServiceMember";
            log.MethodName = "GetJobOrderDetail";
            log.DeviceId = objRequest.DeviceToken;
            string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
            log.LogData = input; log.LogType = "Request";
            BrilezaCLTeamsJoborderDetailResponse objLoadData = new BrilezaCLTeamsJoborderDetailResponse();
            try
            {
                using (RegistrationBAL objRegBAL = new RegistrationBAL())
                {
                    // The whole detail request is forwarded, unlike GetJobOrderDetails, which
                    // passes only UserCode.
                    objLoadData = objRegBAL.GetJobOrderDetail(objRequest);
                }
            }
            catch (Exception ex)
            {
                objLoadData.Isvalid = false;
                objLoadData.ResponseMessage = ex.Message;
                objLoadData.ResponseCode = "";
            }
            string output = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objLoadData);
            log.LogData = output; log.LogType = "Response";
            return objLoadData;
        }

        /// <summary>
        /// Advances or records a step in a job order's processing by sending the same request type
        /// used by GetJobOrderDetail to RegistrationBAL.UpdateJobOrderProcess.
        /// </summary>
        public BrilezaCLResponse UpdateJobOrderProcess(BrilezaCLTeamsJoborderDetailRequest objRequest)
        {
            BrilezaClLog log = new BrilezaClLog();
            log.ServiceName = "BrilezaServiceMember";
            log.MethodName = "UpdateJobOrderProcess";
            log.DeviceId = objRequest.DeviceToken;
            string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
            log.LogData = input; log.LogType = "Request";
            BrilezaCLResponse objResponse = new BrilezaCLResponse();
            try
            {
                using ( RegistrationBAL objRegBAL = new RegistrationBAL())
                {
                     // The BAL decides which process step is applied. This layer only relays the
                     // outcome or wraps an exception.
                     objResponse =  objRegBAL.UpdateJobOrderProcess(objRequest);
                }
            }
            catch (Exception ex)
            {
                objResponse.Isvalid = false;
                objResponse.ResponseMessage = ex.Message;
                objResponse.ResponseCode = "";
            }
            string output = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objResponse);
            log.LogData = output; log.LogType = "Response";
            return objResponse;
        }

        /// <summary>
        /// Returns the additional packages offered to a team by calling
        /// RegistrationBAL.GetTeamAdditionalPkgList.
        /// </summary>
        public BrileZaCLTeamAdditionalPackageList GetTeamAdditionalPackageList(BrilezaCLTeamAdditionalPackageRequest objRequest)
        {
            BrilezaClLog log = new BrilezaClLog();
            log.ServiceName = "BrilezaServiceMember";
            log.MethodName = "GettTeamAdditionalPackageList";
            log.DeviceId = objRequest.DeviceToken;
            string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
            log.LogData = input; log.LogType = "Request";
            
            BrileZaCLTeamAdditionalPackageList objLoadData = new BrileZaCLTeamAdditionalPackageList();
            try
            {
                using (RegistrationBAL objRegBAL = new RegistrationBAL())
                {
                    // The BAL method name is abbreviated (Pkg) compared with the service operation
                    // name.
                    objLoadData = objRegBAL.GetTeamAdditionalPkgList(objRequest);
                }
            }
            catch (Exception ex)
            {
                objLoadData.Isvalid = false;
                objLoadData.ResponseMessage = ex.Message;
                // On an exception this method sets ResponseCode to "999" rather than the empty
                // string used by most operations, so clients see a different code depending on
                // which operation failed.
                objLoadData.ResponseCode = "999";
            }
            string output = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objLoadData);
            log.LogData = output; log.LogType = "Response";
            return objLoadData;

        }

        /// <summary>
        /// Returns a single team additional package as BrilezaCLTeamAdditionalPackageData. It uses
        /// the same request type as the list operation but calls
        /// RegistrationBAL.GetTeamAdditionalPkg.
        /// </summary>
        public BrilezaCLTeamAdditionalPackageData GetTeamAdditionalPackage(BrilezaCLTeamAdditionalPackageRequest objRequest)
        {
            BrilezaClLog log = new BrilezaClLog();
            log.ServiceName = "BrilezaServiceMember";
            log.MethodName = "GettTeamAdditionalPackageList";
            log.DeviceId = objRequest.DeviceToken;
            string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
            log.LogData = input; log.LogType = "Request";

            BrilezaCLTeamAdditionalPackageData objLoadData = new BrilezaCLTeamAdditionalPackageData();
            try
            {
                using (RegistrationBAL objRegBAL = new RegistrationBAL())
                {
                    // The request type is shared with the list call. Which package is returned
                    // depends on how the BAL reads the request fields.
                    objLoadData = objRegBAL.GetTeamAdditionalPkg(objRequest);
                }
            }
            catch (Exception ex)
            {
                objLoadData.Isvalid = false;
                objLoadData.ResponseMessage = ex.Message;
                // Like the package list operation, an exception here produces ResponseCode "999".
                objLoadData.ResponseCode = "999";
            }
            string output = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objLoadData);
            log.LogData = output; log.LogType = "Response";
            return objLoadData;

        }

        /// <summary>
        /// Updates processing of an additional package through
        /// RegistrationBAL.UpdateAdditionalPkgProcess. It uses the same request type as
        /// UpdateJobOrderProcess.
        /// </summary>
        public BrilezaCLResponse UpdateAdditionalPkgProcess(BrilezaCLTeamsJoborderDetailRequest objRequest)
        {
            BrilezaClLog log = new BrilezaClLog();
            log.ServiceName = "BrilezaServiceMember";
            log.MethodName = "UpdateAdditionalPkgProcess";
            log.DeviceId = objRequest.DeviceToken;
            string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
            log.LogData = input; log.LogType = "Request";
            BrilezaCLResponse objResponse = new BrilezaCLResponse();
            try
            {
                using (RegistrationBAL objRegBAL = new RegistrationBAL())
                {
                    // The error path here sets an empty ResponseCode, unlike the two package read
                    // operations above, which set "999".
                    objResponse =  objRegBAL.UpdateAdditionalPkgProcess(objRequest);
                }
            }
            catch (Exception ex)
            {
                objResponse.Isvalid = false;
                objResponse.ResponseMessage = ex.Message;
                objResponse.ResponseCode = "";
            }
            string output = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objResponse);
            log.LogData = output; log.LogType = "Response";
            return objResponse;
        }

        /// <summary>
        /// Returns a member's outstanding invoices by calling
        /// RegistrationBAL.GetOutStandingInvoiceList with the whole request.
        /// </summary>
        public BrileZaCLMemberOutstandingInvoices GetOutstandingInvoices(BrilezaCLRequest objRequest)
        {
            BrilezaClLog log = new BrilezaClLog();
            log.ServiceName = "BrilezaServiceMember";
            log.MethodName = "GetOutstandingInvoices";
            log.DeviceId = objRequest.DeviceToken;
            string input = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRequest);
            log.LogData = input; log.LogType = "Request";
            
            BrileZaCLMemberOutstandingInvoices objLoadData = new BrileZaCLMemberOutstandingInvoices();
            try
            {
                using (RegistrationBAL objRegBAL = new RegistrationBAL())
                {
                    // Selecting invoices and deciding what counts as outstanding both happen in
                    // the BAL.
                    objLoadData = objRegBAL.GetOutStandingInvoiceList(objRequest);
                }
                
            }
            catch (Exception ex)
            {
                objLoadData.Isvalid = false;
                objLoadData.ResponseMessage = ex.Message;
                // Failures here report ResponseCode "999", the same code as the additional package
                // reads.
                objLoadData.ResponseCode = "999";
            }
            // Serialized after the catch, so the response JSON holds either the invoice list or
            // the error fields set above.
            string output = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objLoadData);
            log.LogData = output; log.LogType = "Response";
            return objLoadData;

        }
    }
}
