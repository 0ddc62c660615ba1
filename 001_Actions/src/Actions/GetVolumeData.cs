/*
 * Copies the music or sound volume from the current profile into an optional float variable,
 * chosen by volumeType, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace Actions
{
  [ActionCategory(ActionCategory.ScriptControl)]
  public class GetVolumeData : FsmStateAction
  {
    public VolumeTypes volumeType;
    public FsmFloat store;

    public override void Reset()
    {
      store = null;
    }

    public override void OnEnter()
    {
      if (store != null)
      {
        // Zero first, so a volume type not handled below leaves 0 rather than a stale value.
        store.Value = 0;
        switch (volumeType)
        {
          case VolumeTypes.Music:

            store.Value = Services.SaveLoad.CurrentProfile.MusicVolume;

            break;

          case VolumeTypes.Sound:

            store.Value = Services.SaveLoad.CurrentProfile.SoundVolume;

            break;
        }
      }

      Finish();
    }
  }
}
