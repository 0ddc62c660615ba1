/*
 * Watches the main camera and fires a callback once, on the first frame its local position differs
 * from where it was at Initiate, then destroys its own game object.
 */
using UnityEngine;

namespace HUD.QuestDevice.Components
{
    public class SpyingMainCamera : MonoBehaviour
    {
        OnMainCameraMove _onMoveCall;
        Transform _mainCamera;
        Vector3 _pointGO;

        void Update()
        {
            // Nothing is watched until Initiate runs.
            if (_mainCamera == null)
            {
                return;
            }

            if (_pointGO != _mainCamera.localPosition)
            {
                _onMoveCall.Invoke();
                Destroy(gameObject);
            }
        }

        public void Initiate(OnMainCameraMove onMoveCall)
        {
            _onMoveCall = onMoveCall;
            _mainCamera = Camera.main.transform;
            _pointGO = _mainCamera.localPosition;
        }
    }
}
