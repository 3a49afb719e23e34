// Stands in for Standard Assets' ImageEffectBase: the base of the image effects, giving them a material
// made from its shader.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;

    private Material m_Material;

    protected Material material
    {
        get
        {
            if (m_Material == null)
            {
                m_Material = new Material(shader);
            }
            return m_Material;
        }
    }
}
