/// <summary>
/// Stands for a BoxCollider; the converters only move it whole.
/// </summary>
public class BoxColliderProxy : ComponentProxy
{
}
