// Stand-in for Unity Standard Assets (first-person controller and image effects), written for
// this project.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>
    /// Walks with the Horizontal and Vertical axes and looks around with the mouse. While a handle
    /// or lever is dragged (HandleUseage(true) until HandleUseage(false)) the view does not turn.
    /// </summary>
    public class FirstPersonController : MonoBehaviour
    {
        public float m_WalkSpeed;
        public float cameraSensitivity;

        private Camera _camera;
        private bool _handleInUse;

        public void HandleUseage(bool inUse)
        {
            _handleInUse = inUse;
        }

        void Start()
        {
            _camera = GetComponentInChildren<Camera>();
        }

        void Update()
        {
            float horizontal = Input.GetAxis("Horizontal");
            float vertical = Input.GetAxis("Vertical");
            Vector3 move = transform.right * horizontal + transform.forward * vertical;
            transform.position = transform.position + move * (m_WalkSpeed * Time.deltaTime);

            if (_handleInUse)
            {
                return;
            }

            float mouseX = Input.GetAxis("Mouse X");
            float mouseY = Input.GetAxis("Mouse Y");
            transform.Rotate(Vector3.up, mouseX * cameraSensitivity);
            if (_camera != null)
            {
                // Negative so that moving the mouse up looks up.
                _camera.transform.Rotate(Vector3.right, -mouseY * cameraSensitivity);
            }
        }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>Camera blur effect; draws nothing here.</summary>
    public class Blur : MonoBehaviour
    {
    }

    /// <summary>Camera vignette effect; draws nothing here.</summary>
    public class VignetteAndChromaticAberration : MonoBehaviour
    {
        public float intensity;
    }

    /// <summary>Camera depth-of-field effect; draws nothing here.</summary>
    public class DepthOfField : MonoBehaviour
    {
    }
}
