// Stand-in for the RIA Services server (System.ServiceModel.DomainServices.Server, .EntityFramework
// and .Hosting): the base classes that TestDomainService builds on, and the module that answers
// GET <Namespace-Service>.svc/<Query> with the query's entities written by DataContractSerializer.
namespace System.ServiceModel.DomainServices.Server
{
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EnableClientAccessAttribute : Attribute
    {
    }

    public abstract class DomainService : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }
}

namespace System.ServiceModel.DomainServices.EntityFramework
{
    using System.Data.Entity.Core.Objects;
    using System.ServiceModel.DomainServices.Server;

    public abstract class LinqToEntitiesDomainService<TContext> : DomainService where TContext : ObjectContext, new()
    {
        private TContext objectContext;

        protected TContext ObjectContext
        {
            get
            {
                if (objectContext == null)
                {
                    objectContext = new TContext();
                }
                return objectContext;
            }
        }

        public override void Dispose()
        {
            if (objectContext != null)
            {
                objectContext.Dispose();
            }
        }
    }
}

namespace System.ServiceModel.DomainServices.Hosting
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Server;
    using System.Web;
    using System.Web.Compilation;

    public class DomainServiceHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            context.BeginRequest += delegate { Serve(context); };
        }

        public void Dispose()
        {
        }

        private static void Serve(HttpApplication application)
        {
            HttpResponse response = application.Response;
            string[] parts = application.Request.Path.Split('/');
            if (parts.Length < 3 || !parts[parts.Length - 2].EndsWith(".svc"))
            {
                return;
            }
            Type serviceType = BuildManager.GetType(parts[parts.Length - 2].Replace(".svc", "").Replace('-', '.'), false);
            // Only public methods without parameters are found, so a query that takes parameters
            // gives 404 here, while RIA Services passes query parameters from the request.
            MethodInfo query = serviceType == null || !serviceType.IsDefined(typeof(EnableClientAccessAttribute), false) ? null : serviceType.GetMethod(parts[parts.Length - 1], Type.EmptyTypes);
            try
            {
                if (query == null || !query.ReturnType.IsGenericType || !typeof(IEnumerable).IsAssignableFrom(query.ReturnType))
                {
                    response.StatusCode = 404;
                    response.Write("No query " + parts[parts.Length - 1] + " on " + parts[parts.Length - 2]);
                }
                else
                {
                    using (DomainService service = (DomainService)Activator.CreateInstance(serviceType))
                    {
                        ArrayList entities = new ArrayList();
                        foreach (object entity in (IEnumerable)query.Invoke(service, null))
                        {
                            entities.Add(entity);
                        }
                        Array result = entities.ToArray(query.ReturnType.GetGenericArguments()[0]);
                        response.ContentType = "text/xml";
                        new DataContractSerializer(result.GetType()).WriteObject(response.OutputStream, result);
                    }
                }
            }
            catch (Exception e)
            {
                response.Clear();
                response.StatusCode = 500;
                response.Write(e.GetBaseException().Message);
            }
            application.CompleteRequest();
        }
    }
}
