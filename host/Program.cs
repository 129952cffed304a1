/*
 * Hosts the common and member services in a console process as WCF REST endpoints that answer in
 * JSON, both under a base address read from app settings, and keeps them open until a line is read
 * from the console.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;

namespace ralraDex.Host
{
    // Stands in for IIS: serves both services as REST + JSON until Enter is pressed.
    class Program
    {
        static void Main()
        {
            // The base address is joined to each .svc name with no separator, so it must end with
            // its own slash.
            string baseAddress = ConfigurationManager.AppSettings["BaseAddress"];
            using (ServiceHost common = Open(typeof(BrilezaServiceCommon), typeof(IBrilezaServiceCommon), baseAddress + "BrilezaServiceCommon.svc"))
            using (ServiceHost member = Open(typeof(BrilezaServiceMember), typeof(IBrilezaServiceMember), baseAddress + "BrilezaServiceMember.svc"))
            {
                Console.WriteLine("Listening at {0}BrilezaServiceCommon.svc and {0}BrilezaServiceMember.svc; press Enter to stop.", baseAddress);
                Console.ReadLine();
            }
        }

        static ServiceHost Open(Type service, Type contract, string address)
        {
            ServiceHost host = new ServiceHost(service, new Uri(address));
            ServiceEndpoint endpoint = host.AddServiceEndpoint(contract, new WebHttpBinding(), "");
            endpoint.Behaviors.Add(new WebHttpBehavior() { DefaultOutgoingResponseFormat = WebMessageFormat.Json });
            host.Open();
            return host;
        }
    }
}
