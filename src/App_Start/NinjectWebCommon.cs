/*
 * Sets up Ninject dependency injection for the web application. The assembly attribute makes
 * ASP.NET call Start before the application starts. Start registers the per-request and Ninject
 * HTTP modules, then has the shared bootstrapper build the kernel through CreateKernel, which adds
 * the framework bindings first and the application's own bindings in RegisterServices.
 */
using System;
using System.Web;
using Microsoft.Web.Infrastructure.DynamicModuleHelper;
using Ninject;
using Ninject.Modules;
using Ninject.Syntax;
using Ninject.Web.Common;
using hotel_managment_system.Models;

[assembly: PreApplicationStartMethod(typeof(hotel_managment_system.App_Start.NinjectWebCommon), "Start")]

namespace hotel_managment_system.App_Start
{
    public static class NinjectWebCommon 
    {
        private static readonly Bootstrapper bootstrapper = new Bootstrapper();

        public static void Start() 
        {
            DynamicModuleUtility.RegisterModule(typeof(OnePerRequestHttpModule));
            DynamicModuleUtility.RegisterModule(typeof(NinjectHttpModule));
            bootstrapper.Initialize(CreateKernel);
        }
        
        public static void Stop()
        {
            bootstrapper.ShutDown();
        }

        private static IKernel CreateKernel()
        {
            var kernel = new StandardKernel();
            try
            {
                // Components that ask for a Func<IKernel> get a factory that returns the Kernel
                // property of a new Bootstrapper.
                kernel.Bind<Func<IKernel>>().ToMethod(ctx => () => new Bootstrapper().Kernel);
                kernel.Bind<System.Web.IHttpModule>().To<HttpApplicationInitializationHttpModule>();

                RegisterServices(kernel);
                return kernel;
            }
            catch
            {
                // If any binding throws, the half-built kernel is disposed before the exception
                // goes on, so Initialize never receives it.
                kernel.Dispose();
                throw;
            }
        }

        private static void RegisterServices(IKernel kernel)
        {
            // Requests for IaccountRepositary get a new accountRepositary each time, which is
            // Ninject's default transient scope.
            kernel.Bind<IaccountRepositary>().To<accountRepositary>();
        }        
    }
}
