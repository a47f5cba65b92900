/*
 * Exposes scene listing, lookup, creation, running, editing, deletion and triggering through one
 * request executor. Methods that take a string id first parse it as a Guid; when parsing fails, no
 * request is sent and a fallback value is returned instead.
 */
using OneApp.Mozart.Api.ListeningPosition.Models;

namespace OneApp.Mozart.Api.ListeningPosition
{
    internal class MozartSceneApi
    {
        private readonly MozartRequestExecutor _executor;

        internal MozartSceneApi(MozartRequestExecutor executor)
        {
            _executor = executor;
        }

        public async Task<IDictionary<string, MozartScene>?> GetScenesAsync()
        {
            var responder =
                await _executor.Execute<IDictionary<string, MozartScene>>(api => api.GetAllScenesAsync());
            // The result is returned without checking IsSuccessful, unlike the boolean methods
            // further down.
            return responder.Result;
        }

        public async Task<MozartScene> GetSceneByIdAsync(string id)
        {
            // An id such as "abc" fails to parse, so the method returns a default-constructed
            // scene rather than null and never calls the device.
            if (Guid.TryParse(id, out var convertedId))
            {
                var responder = await _executor.Execute<MozartScene>(api => api.GetSceneAsync(convertedId));
                return responder.Result;
            }

            return new MozartScene();
        }

        public async Task<MozartSceneId?> CreateSceneAsync(MozartScene mozartBehavior)
        {
            var responder =
                await _executor.Execute<MozartSceneId>(api => api.PostAddSceneAsync(mozartBehavior));
            return responder.Result;
        }

        public async Task<MozartEmptyResponse> RunSceneAsync(MozartActionList sceneActionList)
        {
            // The action list is sent inside a fresh properties object, so no scene id is involved
            // in running it.
            var mozartSceneProperties = new MozartSceneProperties()
            {
                ActionList = sceneActionList
            };
            return await _executor.Execute(api => api.RunProvidedSceneAsync(mozartSceneProperties));
        }

        public async Task<bool> DeleteSceneAsync(string id)
        {
            // Delete, modify and trigger share this pattern: an unparsable id returns false
            // without sending a request; otherwise the response's success flag is returned.
            if (Guid.TryParse(id, out var convertedId))
            {
                var response = await _executor.Execute(api => api.DeleteSceneAsync(convertedId));
                return response.IsSuccessful;
            }

            return false;
        }

        public async Task<bool> ModifySceneAsync(MozartScene mozartScene, string id)
        {
            if (Guid.TryParse(id, out var convertedId))
            {
                var response = await _executor.Execute(api => api.PutModifySceneAsync(mozartScene, convertedId));
                return response.IsSuccessful;
            }

            return false;
        }

        public async Task<bool> TriggerSceneAsync(string id)
        {
            if (Guid.TryParse(id, out var convertedId))
            {
                var response = await _executor.Execute(api => api.PostSceneTriggerAsync(convertedId));
                return response.IsSuccessful;
            }

            return false;
        }
    }
}
