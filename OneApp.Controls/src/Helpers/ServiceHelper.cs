/*
 * Holds one static service provider so code without constructor injection can resolve services.
 * Initialize must run before GetService.
 */
using Microsoft.Extensions.DependencyInjection;
using System;

namespace OneApp.Controls.Helpers
{
	public static class ServiceHelper
	{
		public static IServiceProvider Services { get; private set; }

		public static void Initialize(IServiceProvider serviceProvider)
		{
			Services = serviceProvider;
		}

		public static T GetService<T>()
		{
			try
			{
				return Services.GetService<T>();
			}
			catch (Exception)
			{
				// A lookup that throws, including on a null provider before Initialize, breaks
				// into the debugger and then returns default(T).
				System.Diagnostics.Debugger.Break();
			}
			return default(T);
		}
	}
}
