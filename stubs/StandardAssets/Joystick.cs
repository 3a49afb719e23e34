// Stands in for Standard Assets' on-screen Joystick (CrossPlatformInput): its virtual axes are only
// marked as created, and SetColor tints the Image on its object.
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class Joystick : MonoBehaviour
    {
        public bool virtualAxesCreated;

        public void CreateVirtualAxes()
        {
            virtualAxesCreated = true;
        }

        public void SetColor(Color color)
        {
            GetComponent<Image>().color = color;
        }
    }
}
