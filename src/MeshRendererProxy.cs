/// <summary>
/// Stands for a MeshRenderer; the converters only move it whole.
/// </summary>
public class MeshRendererProxy : ComponentProxy
{
}
