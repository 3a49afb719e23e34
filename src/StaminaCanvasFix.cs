/*
 * Exposes a CanvasRenderer field for the inspector; Start and Update have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaminaCanvasFix : MonoBehaviour
{
    public CanvasRenderer m_CanvasRender;

    void Start()
    {
    }
	
	void Update ()
    {
		
	}
}
