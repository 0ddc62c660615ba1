/*
 * Picks a label color from the chosen preset or a custom value and applies it through the HUD list
 * to the target's HogObject label, then finishes; a target without a HogObject is left unchanged.
 */
using UnityEngine;
using HutongGames.PlayMaker;


namespace Actions
{
  [ActionCategory("HiddenObject")]
  [Tooltip("Set HiddenObject label color.")]
  public class SetHiddenLabelColor : FsmStateAction
  {
    [RequiredField]
    public FsmOwnerDefault gameObject;

    [RequiredField]
    public HiddenLabelColor color;
    public FsmColor customColor;

    public override void Reset()
    {

    }

    public override void OnEnter()
    {
      // Any preset not matched below keeps this default all-zero color, which is fully
      // transparent.
      Color labelColor = new Color();

      switch (color)
      {
        case HiddenLabelColor.Enabled:
          labelColor = Color.green;
          break;
        case HiddenLabelColor.Disabled:
          // Half intensity on each color channel with full alpha gives a mid gray.
          labelColor = new Color(0.5f, 0.5f, 0.5f, 1);
          break;
        case HiddenLabelColor.Hidden:
          labelColor = new Color(0.75f, 0, 0, 1);
          break;
        case HiddenLabelColor.Custom:
          labelColor = customColor.Value;
          break;
      }

      GameObject owner = Fsm.GetOwnerDefaultTarget(gameObject);

      var hogObject = owner.GetComponent<HogObject>();
      if (hogObject != null)
      {
          Services.HUD.TabList.ChangeLabelColor(owner, new HiddenObject.TextLabel(hogObject.labelID, labelColor));
      }

      Finish();
    }
  }
}
