/*
 * Keeps the screen on while wall-mount mode is enabled and persists the setting under the
 * "WallMountMode" preference. Initialize reapplies the stored value at startup. Enabled reports
 * whether a keep-screen-on handle is held, and setting it swaps the handle and then saves the
 * value.
 */
using System;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;

namespace OneApp.Services {
    public class WallMountModeService : IWallMountModeService {
        private readonly IStorageService _storageService;
        private readonly IAppEssentialsService _appEssentialsService;
        private IDisposable _keepScreenOn;

        public WallMountModeService(IStorageService storageService, IAppEssentialsService appEssentialsService) {
            _storageService = storageService;
            _appEssentialsService = appEssentialsService;
        }

        public void Initialize() {
            var persistedIsInWallMountMode = _storageService.LoadPreference<bool>("WallMountMode");
            KeepScreenOn(persistedIsInWallMountMode);
        }

        public bool Enabled {
            get => _keepScreenOn != null;
            set {
                KeepScreenOn(value);
                // Saving comes after KeepScreenOn, so when that call throws and the exception is
                // rethrown, the preference is not written.
                _storageService.SavePreference<bool>("WallMountMode", value);
            }
        }

        private void KeepScreenOn(bool on) {
            try {
                // The using captures the handle held on entry and disposes it after the field is
                // replaced. Turning on twice therefore releases the old handle and keeps the new
                // one, and turning off releases the handle and leaves null.
                using (_keepScreenOn) {
                    _keepScreenOn = on ? _appEssentialsService.KeepScreenTurnedOn() : null;
                }
            } catch (Exception e) {
                Console.WriteLine(e);
                throw;
            }
        }
    }
}
