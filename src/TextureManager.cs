/*
 * Keeps a single instance that survives scene loads and holds two arrays of button textures. Any
 * later copy destroys its own GameObject in Awake.
 */
using UnityEngine;

public class TextureManager : MonoBehaviour
{
	public Texture[] m_DeathScriptTextureButtons;
	public Texture[] m_LevelWonTextureButtons;
	public static TextureManager Instance;
	void Awake () {
		if(Instance)
		{
			DestroyImmediate(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
			Instance = this;
		}
	}
	void Start () {

	}
	
	void Update () {
	
	}
	

	

	
}
