// Stand-in for IIS/ASP.NET and the RIA Services hosting: serves every [EnableClientAccess] domain
// service of RIADragDrop.Web at <any folder>/<Namespace-With-Dashes>-<Type>.svc/<Operation>, with
// Web.config as its configuration and 002's App_Data as |DataDirectory|.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Server;
using System.Threading;

namespace System.ServiceModel.DomainServices.Hosting
{
    /// <summary>
    /// Hosts the domain services over HttpListener. Start listens on the base address and serves
    /// requests one at a time on a background thread until the listener is closed. Serve maps the
    /// last two path segments to an [EnableClientAccess] type and an operation, and answers in
    /// DataContract XML whose known types are the element types of the service's IQueryable
    /// methods.
    /// </summary>
    public static class WebHost
    {
        /// <summary>
        /// WebHost &lt;base address&gt;, e.g. WebHost http://127.0.0.1:8080/
        /// </summary>
        public static void Main(string[] args)
        {
            AppDomain.CurrentDomain.SetData("DataDirectory", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../002_RIADragDropWeb/App_Data")));
            Start(args[0]);
            Console.WriteLine("Serving the domain services under " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(string baseAddress)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(baseAddress);
            listener.Start();
            Assembly web = Assembly.Load("RIADragDrop.Web");
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        Serve(web, listener.GetContext());
                    }
                }
                catch (Exception) when (!listener.IsListening)
                {
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        /// <summary>
        /// GET runs the named query method; POST SubmitChanges runs the change set and answers its
        /// entries with the stored values. A failure answers HTTP 500 with a DomainServiceFault.
        /// </summary>
        private static void Serve(Assembly web, HttpListenerContext context)
        {
            string[] segments = context.Request.Url.AbsolutePath.Split('/');
            string service = segments[Math.Max(0, segments.Length - 2)], operation = segments.Last();
            Type type = service.EndsWith(".svc") ? web.GetType(service.Substring(0, service.Length - 4).Replace('-', '.')) : null;
            if (type == null || !type.IsDefined(typeof(EnableClientAccessAttribute), false))
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }
            var queries = type.GetMethods().Where(m => m.ReturnType.IsGenericType && m.ReturnType.GetGenericTypeDefinition() == typeof(IQueryable<>)).ToList();
            Type[] entityTypes = queries.Select(m => m.ReturnType.GetGenericArguments()[0]).ToArray();
            object answer;
            using (var domainService = (DomainService)Activator.CreateInstance(type))
            {
                try
                {
                    if (context.Request.HttpMethod == "POST" && operation == "SubmitChanges")
                    {
                        var entries = (List<ChangeSetEntry>)new DataContractSerializer(typeof(List<ChangeSetEntry>), entityTypes).ReadObject(context.Request.InputStream);
                        domainService.Submit(new ChangeSet(entries));
                        answer = entries;
                    }
                    else
                    {
                        MethodInfo query = queries.Single(m => m.Name == operation);
                        Type result = typeof(QueryResult<>).MakeGenericType(query.ReturnType.GetGenericArguments());
                        // Query methods are invoked with no arguments, unlike RIA Services, which
                        // passes the client's query parameters.
                        answer = Activator.CreateInstance(result, query.Invoke(domainService, null));
                    }
                }
                catch (Exception e)
                {
                    context.Response.StatusCode = 500;
                    answer = new DomainServiceFault { ErrorMessage = e.GetBaseException().Message };
                }
                new DataContractSerializer(answer.GetType(), entityTypes).WriteObject(context.Response.OutputStream, answer);
            }
            context.Response.Close();
        }
    }

    [DataContract(Name = "QueryResultOf{0}", Namespace = "DomainServices")]
    public sealed class QueryResult<T>
    {
        public QueryResult(IEnumerable<T> rootResults)
        {
            this.RootResults = rootResults.ToList();
        }

        [DataMember]
        public List<T> RootResults { get; private set; }
    }

    [DataContract(Namespace = "DomainServices")]
    public sealed class DomainServiceFault
    {
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
