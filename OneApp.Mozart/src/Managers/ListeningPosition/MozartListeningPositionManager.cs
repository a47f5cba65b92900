/*
 * Manages listening positions stored on the device as scenes tagged "listeningposition". Each
 * scene points at a speaker group through a SpeakerGroup action and may carry a Stand action with
 * an angle. Reads map scenes to ListeningPositionInfo. Creating or duplicating builds a speaker
 * group first, then the scene, then a remote-control menu item for that scene, and deleting undoes
 * these steps. A separate trigger keyed "active" holds a scene list whose first entry counts as
 * the active listening position; the create and delete paths update it through
 * SetActiveStateTriggerAsync. Failures mostly come back as null, an empty string or false, some
 * with a logged warning.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.Mozart.Managers.ListeningPosition
{
  /// <summary>
  /// Holds only the API wrapper passed in and caches no listening-position data, so every method
  /// reads the device state afresh.
  /// </summary>
  internal class MozartListeningPositionManager : IProductListeningPositionManager
  {
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartListeningPositionManager));

    private MozartApi _mozartApi;

    public MozartListeningPositionManager(MozartApi mozartApi)
    {
      _mozartApi = mozartApi;
    }

    /// <summary>
    /// Returns null when the scene fetch yields null, and an empty list when no scene is tagged.
    /// The angle is always reported as 0 here, unlike GetListeningPositionBySceneAsync, and the
    /// speaker group comes from the first action that has one.
    /// </summary>
    public async Task<List<ListeningPositionInfo>> GetAllListeningPositionsAsync()
    {
      var scences = await _mozartApi.SceneApi.GetScenesAsync();
      if (scences != null)
      {
        var listeningPositions = new List<ListeningPositionInfo>();
        foreach (var scene in scences)
        {
          // A scene whose Tags is null counts as untagged and is skipped.
          if (scene.Value.Tags?.Contains("listeningposition") ?? false)
          {
            var sceneValue = scene.Value;
            var speakerGroupId = sceneValue.ActionList.ToList().FirstOrDefault(x => x.SpeakerGroupId != null)?.SpeakerGroupId;
            listeningPositions.Add(new ListeningPositionInfo(scene.Key, sceneValue.Label, speakerGroupId?.ToString(), 0));
          }
        }
        return listeningPositions;
      }

      return null;
    }

    /// <summary>
    /// A missing scene gives an info with an empty id and label and no group instead of null, so
    /// callers tell it apart by the empty id.
    /// </summary>
    public async Task<ListeningPositionInfo> GetListeningPositionBySceneAsync(string sceneId)
    {
      var scene = await _mozartApi.SceneApi.GetSceneByIdAsync(sceneId);
      if (scene != null)
      {
        var speakerGroupId = scene.ActionList.ToList().FirstOrDefault(x => x.SpeakerGroupId != null)?.SpeakerGroupId;
        // When several Stand actions exist, the first one wins; the stand angle update changes
        // that one.
        var standAngle = scene.ActionList.FirstOrDefault(x => x.StandPosition != null)?.StandPosition.Angle ?? 0;
        // The (int) cast truncates toward zero, so an angle of 45.7 is reported as 45 and -10.5 as
        // -10.
        return new ListeningPositionInfo(sceneId, scene.Label, speakerGroupId?.ToString(), (int)standAngle);
      }
      return new ListeningPositionInfo(string.Empty, string.Empty, null, 0);
    }

    /// <summary>
    /// Copies a listening position: it copies the scene's speaker group into a new group named from
    /// the scene label plus the duplicated suffix, then creates a new tagged scene that points at
    /// the new group and keeps the first Stand angle. Returns the new scene id only when both the
    /// scene and its remote menu item were created, otherwise an empty string.
    /// </summary>
    public async Task<string> DuplicateListeningPositionAsync(string id)
    {
      var scene = await _mozartApi.SceneApi.GetSceneByIdAsync(id);
      if (scene != null)
      {
        var sceneSpeakerGroupId = scene.ActionList?.FirstOrDefault(x => x.SpeakerGroupId != null)?.SpeakerGroupId;
        if (sceneSpeakerGroupId != null)
        {
          // The null check above guarantees the Guid? has a value for this cast.
          var speakerGroupResponse = await _mozartApi.SpeakerGroupApi.GetSpeakerGroupItem((Guid)sceneSpeakerGroupId);
          if (speakerGroupResponse.IsSuccessful)
          {
            // Create new speaker group
            var speakerGroupContent = speakerGroupResponse.Result;
            // This one name labels the new speaker group, the new scene and its remote menu item.
            var name = $"{scene.Label} {FeatureResources.ItemDuplicated}";
            var newSpeakerGroupContent = new MozartSpeakerGroup()
            {
              // Only include speaker group members from actual speakers
              FriendlyName = name,
              CrossoverFrequency = speakerGroupContent.CrossoverFrequency,
              Items = speakerGroupContent.Items.Where(x => x.Role != MemberRole.None.ToString()).ToList(),
              RoomCompensationId = speakerGroupContent.RoomCompensationId,
              SpeakerPreset = speakerGroupContent.SpeakerPreset,
              LatencyProfile = speakerGroupContent.LatencyProfile
            };

            var newSpeakerGroupResponse = await _mozartApi.SpeakerGroupApi.CreateSpeakerGroup(newSpeakerGroupContent);
            if (newSpeakerGroupResponse.IsSuccessful && newSpeakerGroupResponse != null)
            {
              var newSpeakerGroup = newSpeakerGroupResponse.Result;
              if (newSpeakerGroup != null)
              {
                // Create action with connected speaker group
                var mozartAction = new MozartAction()
                {
                  SpeakerGroupId = newSpeakerGroup.Id,
                  Type = MozartActionType.SpeakerGroup
                };
                // Create new LP    
                var newLp = new MozartScene()
                {
                  ActionList = new MozartActionList()
                  {
                    mozartAction
                  },
                  Tags = new MozartSceneTags()
                  {
                    "listeningposition"
                  },
                  Label = name
                };
                // Only the angle of the source's first Stand action is carried over, into a fresh
                // Stand action placed after the speaker group action.
                var standPosition = scene.ActionList?.FirstOrDefault(x => x.StandPosition != null)?.StandPosition;
                if (standPosition != null)
                {
                  var mozartStandAction = new MozartAction()
                  {
                    StandPosition = new MozartStandPosition()
                    {
                      Angle = standPosition.Angle,
                    },
                    Type = MozartActionType.Stand
                  };
                  newLp.ActionList.Add(mozartStandAction);
                }

                var resp = await _mozartApi.SceneApi.CreateSceneAsync(newLp);
                return resp != null && await CreateListeningPositionRemoteItemAsync(name, resp.Id)
                    ? resp.Id.ToString()
                    : string.Empty;
              }
            }
            // Reached when group creation failed or succeeded without a group. An error carrying a
            // Mozart error model is logged with its message, falling back to the exception message
            // when that is empty.
            var exception = newSpeakerGroupResponse?.ResponseError?.Exception as ApiException<MozartErrorModel>;
            if (exception != null)
            {
              var errorMsg = string.IsNullOrEmpty(exception.Result.ErrorMessage)
                                ? exception.Message
                                : exception.Result.ErrorMessage;
              _logger.Warn($"Unable to duplicate speaker group id {sceneSpeakerGroupId.ToString()} for scene id {id}, error: {errorMsg}");
            }
            else if (newSpeakerGroupResponse?.IsSuccessful == false)
            {
              _logger.Warn($"Unable to duplicate speaker group id {sceneSpeakerGroupId.ToString()} for scene id {id}, message: {newSpeakerGroupResponse.ResponseError?.Message}");
            }
          }
          else
          {
            _logger.Warn($"Unable to get speaker group with id {sceneSpeakerGroupId.ToString()} for scene with id {id}, exception message {speakerGroupResponse?.ResponseError}");
          }
        }
        else
        {
          _logger.Warn($"No speaker group exist on scene with {id}");
        }
      }
      else
      {
        _logger.Warn($"Unable to find scene with id {id}");
      }

      return string.Empty;
    }

    /// <summary>
    /// Deletes the scene first, and its remote menu item only if that deletion succeeded. The
    /// linked speaker group is deleted whatever the scene deletion returned, and the method's
    /// result reflects only the scene deletion.
    /// </summary>
    public async Task<bool> DeleteListeningPositionAsync(string id)
    {
      var scene = await _mozartApi.SceneApi.GetSceneByIdAsync(id);
      if (scene != null)
      {
        var resp = await _mozartApi.SceneApi.DeleteSceneAsync(id);
        if (resp)  { await _mozartApi.RemoteControlApi.DeleteListeningPositionRemoteMenuItemAsync(id); }

        var speakerGroup = scene.ActionList.ToList().FirstOrDefault(x => x.SpeakerGroupId != null);
        if (speakerGroup != null)
        {
          if (speakerGroup.SpeakerGroupId is Guid guid)
          {
            var deleteResponse = await _mozartApi.SpeakerGroupApi.DeleteSpeakerGroupAsync(guid);
            if (!deleteResponse.IsSuccessful)
            {
              _logger.Warn($"Speaker group with id {speakerGroup.SpeakerGroupId} could not be deleted");
            }

            // Removal from the active trigger runs only when the scene had a speaker group id, so
            // a scene without one keeps any entry it had there.
            var deactivatedStatus = await SetActiveStateTriggerAsync(id, false);
            if (!deactivatedStatus)
            {
              _logger.Warn($"Listening position id: {id}, could not be removed as default");
            }
          }
        }

        return resp;
      }

      return false;
    }

    /// <summary>
    /// Writes back the whole fetched scene with only the label changed, so every other field goes
    /// back as read.
    /// </summary>
    public async Task<bool> UpdateListeningPositionNameAsync(string id, string name)
    {
      var scene = await _mozartApi.SceneApi.GetSceneByIdAsync(id);
      if (scene != null)
      {
        scene.Label = name;
        return await _mozartApi.SceneApi.ModifySceneAsync(scene, id);
      }

      return false;
    }

    /// <summary>
    /// Creates an empty speaker group named with the expert-mode string, then a tagged scene
    /// pointing at it. The remote menu item result is ignored, and unlike
    /// CreateListeningPositionWithSpeakerGroupAsync, the active trigger is not touched.
    /// </summary>
    public async Task<string> CreateListeningPositionForExpertAsync()
    {
      var name = FeatureResources.GeneralExpertMode;

      var speakerGroup = new MozartSpeakerGroup()
      {
        FriendlyName = name
      };

      var speakerGroupResponse = await _mozartApi.SpeakerGroupApi.CreateSpeakerGroup(speakerGroup);

      if (speakerGroupResponse != null && speakerGroupResponse.IsSuccessful && speakerGroupResponse.Result != null)
      {
        var actionList = new MozartActionList()
        {
          new MozartAction()
          {
            // Reached only when group creation succeeded with a result.
            SpeakerGroupId = speakerGroupResponse.Result.Id,
            Type = MozartActionType.SpeakerGroup
          }
        };

        var scene = new MozartScene()
        {
          ActionList = actionList,
          Tags = new MozartSceneTags()
          {
            "listeningposition"
          },
          Label = name
        };

        var listeningPosition = await _mozartApi.SceneApi.CreateSceneAsync(scene);
        if (listeningPosition != null)
        {
          await CreateListeningPositionRemoteItemAsync(name, listeningPosition.Id);
          return listeningPosition.Id.ToString();
        }
      }

      return string.Empty;
    }

    /// <summary>
    /// Builds a scene with a SpeakerGroup action, followed by a Stand action when standAngle is
    /// given. After creation it makes the scene active only if no scene is active yet, then adds
    /// the remote menu item; neither result changes the returned id.
    /// </summary>
    public async Task<string> CreateListeningPositionWithSpeakerGroupAsync(string name, string speakerGroupId, float? standAngle = null)
    {
      // Guid.Parse throws on a value that is not a GUID, before anything is created on the device.
      Guid id = Guid.Parse(speakerGroupId);
      var actionList = new MozartActionList()
      {
        new MozartAction()
        {
          SpeakerGroupId = id,
          Type = MozartActionType.SpeakerGroup,
        }
      };

      if (standAngle != null)
      {
        actionList.Add(new MozartAction()
        {
          StandPosition = new MozartStandPosition()
          {
            Angle = (float)standAngle
          },
          Type = MozartActionType.Stand
        });
      }

      var scene = new MozartScene()
      {
        ActionList = actionList,
        Tags = new MozartSceneTags()
        {
          "listeningposition"
        },
        Label = name
      };

      var listeningPosition = await _mozartApi.SceneApi.CreateSceneAsync(scene);
      if (listeningPosition != null)
      {
        await SetActiveStateTriggerAsync(listeningPosition.Id.ToString(), true, true);
        await CreateListeningPositionRemoteItemAsync(name, listeningPosition.Id);
        return listeningPosition.Id.ToString();
      }

      return string.Empty;
    }

    /// <summary>
    /// Only triggers the scene; the active trigger list is not changed here.
    /// </summary>
    public async Task<bool> ActivateListeningPositionAsync(string id)
    {
      return await _mozartApi.SceneApi.TriggerSceneAsync(id);
    }

    /// <summary>
    /// Changes the first Stand action, which reads take, or appends one when the scene has none.
    /// </summary>
    public async Task<bool> UpdateListeningPositionStandAngleAsync(string id, int standAngle)
    {
      var scene = await _mozartApi.SceneApi.GetSceneByIdAsync(id);
      if (scene != null)
      {
        var actionList = scene.ActionList;
        var standAction = actionList.FirstOrDefault(x => x.StandPosition != null);
        if (standAction != null)
        {
          standAction.StandPosition.Angle = standAngle;
        }
        else
        {
        // A new Stand action is appended after the existing actions, so reads that take the first
        // Stand action find it.
        actionList.Add(new MozartAction()
        {
          StandPosition = new MozartStandPosition()
          {
            Angle = standAngle
          },
          Type = MozartActionType.Stand
        });
        }

        scene.ActionList = actionList;
        return await _mozartApi.SceneApi.ModifySceneAsync(scene, id);
      }

      return false;
    }

    /// <summary>
    /// The trigger key is the lower-cased enum name, "active". Returns true only when that trigger
    /// exists, the id parses as a GUID and appears in its scene list; a null list counts as false.
    /// </summary>
    public async Task<bool> IsListeningPositionInActiveStateTriggerAsync(string listeningPositionId)
    {
      var response = await _mozartApi.ActiveStateTriggerApi.GetActiveStateTriggersAsync();
      if (response != null)
      {
        var scene = (from x in response
                     where x.Key.Equals(MozartState.Active.ToString().ToLower())
                     select x.Value).FirstOrDefault();
        if (scene != null)
        {
          if (Guid.TryParse(listeningPositionId, out Guid convertedGuid))
          {
            return scene.SceneList?.Any(x => x.Equals(convertedGuid)) ?? false;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Takes the first entry of the active trigger's scene list; missing triggers or a missing
    /// active entry give null.
    /// </summary>
    public async Task<Guid?> GetActiveListeningPositionId()
    {
      var response = await _mozartApi.ActiveStateTriggerApi.GetActiveStateTriggersAsync();
      if (response != null)
      {
        var sceneId = (from x in response
                       where x.Key.Equals(MozartState.Active.ToString().ToLower())
                       select x.Value).FirstOrDefault();
        if (sceneId != null)
        {
          return sceneId.SceneList.FirstOrDefault();
        }
      }
      return null;
    }

    /// <summary>
    /// Reads all triggers, edits the active entry's scene list and writes it back under the Active
    /// state. Activating clears the list and adds the one id, so one scene is active after that
    /// path; deactivating removes just that id. With onlyIfNotSet, a non-empty list is left alone
    /// and false is returned. When no active entry exists, a new one with an empty list is built,
    /// so the write still happens.
    /// </summary>
    public async Task<bool> SetActiveStateTriggerAsync(string listeningPositionId, bool active, bool onlyIfNotSet = false)
    {
      var response = await _mozartApi.ActiveStateTriggerApi.GetActiveStateTriggersAsync();
      if (response != null)
      {
        var activeState = (from x in response
                           where x.Key.Equals(MozartState.Active.ToString().ToLower())
                           select x.Value).FirstOrDefault();
        if (activeState == null)
        {
          activeState = new MozartSceneTriggerBaseProperties();
          activeState.SceneList = new MozartSceneList();
        }

        // If different handling is needed depending on if active state is already set then active state won't be changed in onlyIfNotSet is true
        if (onlyIfNotSet && activeState.SceneList.Any())
        {
          return false;
        }

        if (Guid.TryParse(listeningPositionId, out Guid convertedGuid))
        {
          if (active)
          {
            activeState.SceneList.Clear();
            activeState.SceneList.Add(convertedGuid);
          }
          else
          {
            activeState.SceneList.Remove(convertedGuid);
          }
        }
        else
        {
          // An id that does not parse still reaches the write below with the list unchanged, so
          // the result reports the write, not the id.
          _logger.Warn($"Unable to convert string to guid");
        }

        return await _mozartApi.ActiveStateTriggerApi.UpdateActiveStateTriggersAsync(MozartState.Active, activeState);
      }
      return false;
    }

    /// <summary>
    /// Fetches the whole speaker group, changes only RoomCompensationId, writes the group back, and
    /// returns whether the write succeeded.
    /// </summary>
    public async Task<bool> DeleteRoomCompensationFiltersAsync(Guid speakerGroupId)
    {
      var response = await _mozartApi.SpeakerGroupApi.GetSpeakerGroupItem(speakerGroupId);
      // Guid.Empty clears the room compensation link; a failed fetch returns false.
      if (response == null || !response.IsSuccessful || response.Result == null)
      {
        return false;
      }
      // Building a Guid from the empty GUID's string gives a value equal to Guid.Empty.
      response.Result.RoomCompensationId = new Guid(Guid.Empty.ToString());

      var result = await _mozartApi.SpeakerGroupApi.ModifySpeakerGroupItem(speakerGroupId, response.Result);
      return result.IsSuccessful;
    }

    /// <summary>
    /// Adds a remote-control menu entry for the scene under the given name; a null response counts
    /// as failure.
    /// </summary>
    private async Task<bool> CreateListeningPositionRemoteItemAsync(string name, Guid sceneId)
    {
      var listeningPositionRemoteItem
          = await _mozartApi.RemoteControlApi.CreateListeningPositionRemoteMenuItemAsync(name, sceneId);
      return listeningPositionRemoteItem?.IsSuccessful ?? false;
    }
  }
}
