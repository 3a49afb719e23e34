/// <summary>
/// Stands for a MeshFilter; the converters only move it whole.
/// </summary>
public class MeshFilterProxy : ComponentProxy
{
}
