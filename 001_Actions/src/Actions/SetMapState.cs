/*
 * PlayMaker action that stores a state value for one map location in the current profile's list
 * through MapUtils.SetState, then finishes.
 */
using HutongGames.PlayMaker;
namespace Actions
{
    /// <summary>
    /// Set the state of the node.
    /// </summary>
    [ActionCategory(ActionCategory.StateMachine)]
    [Tooltip("locIndex - номер локаци 2-32. stateValue - состояние локации: 0 - закрыта, 1 - обычное состояние, 2 - нет действий.")]
    public class SetMapState : FsmStateAction
    {
        [RequiredField]
        public int _locIndex;

        [RequiredField]
        public int _stateValue;

        public override void Reset()
        {
        }

        public override void OnEnter()
        {
            // The index must already exist in the list, or the List indexer throws.
            MapUtils.SetState(_locIndex, _stateValue);
            Finish();
        }
    }
}
