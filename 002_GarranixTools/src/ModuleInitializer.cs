/*
 * Loads assemblies the runtime cannot find from resources embedded in this assembly. A module
 * initializer hooks the resolve event before other code in the module runs. The handler builds a
 * resource name from the namespace and the requested simple name, trying a .dll then an .exe
 * resource.
 */
using System;
using System.Reflection;
using System.IO;

namespace Garranix.Tools
{
	internal class ModuleInitializer
	{
		[System.Runtime.CompilerServices.ModuleInitializer]
		public static void Run()
		{
			AppDomain.CurrentDomain.AssemblyResolve += CurrentDomainAssemblyResolve;
		}
		
		// Return an embedded file listed in resources based on filename
		private static Assembly CurrentDomainAssemblyResolve(object sender, ResolveEventArgs args)
		{
			string sNamespace = typeof(ModuleInitializer).Namespace;
			
			String sResourceName = sNamespace + ".Resources." + new AssemblyName(args.Name).Name + ".dll";
			
			Assembly myAssembly = LoadAssemblyFromResource(sResourceName);
			
			if (myAssembly == null)
			{
				sResourceName = sNamespace + ".Resources." + new AssemblyName(args.Name).Name + ".exe";
				myAssembly = LoadAssemblyFromResource(sResourceName);
			}
			
			// Returning null lets the runtime report its usual load failure.
			return myAssembly;
		}
		
		private static Assembly LoadAssemblyFromResource(String sResourceName)
		{
			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(sResourceName))
			{
				if (stream == null)
				{
					return null;
				}
				
				var block = new byte[stream.Length];
				
				stream.Read(block, 0, block.Length);
				
				return Assembly.Load(block);
			}
		}
	}
}

namespace System.Runtime.CompilerServices
{
	internal sealed class ModuleInitializerAttribute : Attribute { }
}
