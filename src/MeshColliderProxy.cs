/// <summary>
/// Stands for a MeshCollider; the converters only move it whole.
/// </summary>
public class MeshColliderProxy : ComponentProxy
{
}
