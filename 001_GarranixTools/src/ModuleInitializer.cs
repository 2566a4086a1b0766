/*
 * Registers, as soon as the module loads, a handler that supplies assemblies the runtime cannot
 * find by loading DLLs embedded as manifest resources of this assembly. A request for "Foo,
 * Version=1.0" becomes the resource name "Garranix.Tools.Resources.Foo.dll".
 */
using System;
using System.Reflection;

namespace Garranix.Tools
{
    internal class ModuleInitializer
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        public static void Run()
        {
           AppDomain.CurrentDomain.AssemblyResolve +=CurrentDomainAssemblyResolve; 
        }
       private static Assembly CurrentDomainAssemblyResolve(object sender, ResolveEventArgs args)
        {
            var myNamespace = typeof(ModuleInitializer).Namespace;
            var resource = myNamespace+ ".Resources." + new AssemblyName(args.Name).Name + ".dll";
            return LoadAssemblyFromResource(resource);
        }
        private static Assembly LoadAssemblyFromResource(string sResourceName)
        {
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(sResourceName))
            {
                // Returning null lets the runtime report the assembly as not found.
                if (stream == null)
                    return null;

                var data = new byte[stream.Length];
                stream.Read(data, 0, data.Length);

                return Assembly.Load(data);
            }
        }
    }
}

namespace System.Runtime.CompilerServices
{
    internal sealed class ModuleInitializerAttribute : Attribute { }
}
