// Stand-in for Ninject.Web.Common, which NuGet does not serve here: only the members
// that App_Start/NinjectWebCommon.cs uses, each doing its work for this site.
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Ninject;
using Ninject.Activation.Caching;

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        private static IKernel kernel;

        public IKernel Kernel { get { return kernel; } }

        /// <summary>
        /// Each call here replaces the kernel and sets the MVC resolver itself, whereas the
        /// library's Bootstrapper throws InvalidOperationException when already initialized and
        /// leaves the MVC resolver to Ninject.Web.Mvc.
        /// </summary>
        public void Initialize(Func<IKernel> createKernel)
        {
            kernel = createKernel();
            DependencyResolver.SetResolver(t => kernel.TryGet(t), t => kernel.GetAll(t));
        }

        public void ShutDown()
        {
            if (kernel != null) kernel.Dispose();
            kernel = null;
        }
    }

    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            context.EndRequest += (sender, e) => new Bootstrapper().Kernel.Components.Get<ICache>().Clear(HttpContext.Current);
        }

        public void Dispose() { }
    }

    public class NinjectHttpModule : IHttpModule
    {
        private IHttpModule[] modules = new IHttpModule[0];

        public void Init(HttpApplication context)
        {
            modules = new Bootstrapper().Kernel.GetAll<IHttpModule>().ToArray();
            foreach (IHttpModule module in modules) module.Init(context);
        }

        public void Dispose()
        {
            foreach (IHttpModule module in modules) module.Dispose();
        }
    }

    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        private readonly Func<IKernel> lazyKernel;

        public HttpApplicationInitializationHttpModule(Func<IKernel> lazyKernel)
        {
            this.lazyKernel = lazyKernel;
        }

        public void Init(HttpApplication context)
        {
            lazyKernel().Inject(context);
        }

        public void Dispose() { }
    }
}
