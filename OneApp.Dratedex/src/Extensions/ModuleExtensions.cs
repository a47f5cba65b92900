/*
 * Copies a device module DTO into the app's ModuleInfo model, field by field.
 */
using Module = OneApp.Dratedex.Api.Device.Profiles.Module.Module;
using ModuleInfo = OneApp.Core.Models.Product.Info.ModuleInfo;
using ApplicationInfo = OneApp.Core.Models.Product.Info.ApplicationInfo;
using BootloaderInfo = OneApp.Core.Models.Product.Info.BootloaderInfo;
using HardwareInfo = OneApp.Core.Models.Product.Info.HardwareInfo;

// ReSharper disable after CheckNamespace
namespace OneApp.Dratedex.Extensions
{
	public static class ModuleExtensions
	{
		public static ModuleInfo FromDto(this Module module)
		{
			// Application, Bootloader and Hardware are always created, even when the DTO lacks
			// that section, and the null-conditional reads then leave their fields null. The
			// module itself must not be null, because FriendlyName is read from it directly.
			return new ModuleInfo
			{
				FriendlyName = module.FriendlyName,
				Application = new ApplicationInfo
				{
					Version = module.Application?.Version,
					BuildDate = module.Application?.BuildDate,
					Vcs = module.Application?.Vcs,
				},
				Bootloader = new BootloaderInfo
				{
					Version = module.Bootloader?.Version,
					BuildDate = module.Bootloader?.BuildDate,
				},
				Hardware = new HardwareInfo
				{
					Version = module.Hardware?.Version,
					Type = module.Hardware?.Type,
					Item = module.Hardware?.Item,
					Serial = module.Hardware?.Serial,
					Bom = module.Hardware?.Bom,
					Pcb = module.Hardware?.Pcb,
					Variant = module.Hardware?.Variant,
					Mac = module.Hardware?.Mac,
				},
			};
		}
	}
}
