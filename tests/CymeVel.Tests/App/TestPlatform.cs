/*
 * Installs a DispatchProxy as Xamarin.Forms' IPlatformServices, but only when reading
 * Device.PlatformServices throws, so a platform set earlier is kept. Each call to the proxy is
 * answered by method name, and any other call gets the default of its return type.
 */
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CymeVel.Tests.AppRules
{
    // Views need a Xamarin.Forms platform; where no test has set one yet, this least one serves.
    public class TestPlatform : DispatchProxy
    {
        public static void Init()
        {
            try
            {
                _ = Device.PlatformServices;
            }
            catch (InvalidOperationException)
            {
                Device.PlatformServices = Create<IPlatformServices, TestPlatform>();
            }
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            if (method.Name == "get_RuntimePlatform") return Device.Android;
            if (method.Name == "GetAssemblies") return new Assembly[0];
            // Runs the action at once on the calling thread, and then falls through to return null
            // for the void method.
            if (method.Name == "BeginInvokeOnMainThread") ((Action)args[0])();
            var type = method.ReturnType;
            // Value types get their default through Activator, such as false or 0. Reference types
            // and void get null.
            return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }
    }
}
