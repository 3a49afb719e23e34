/// <summary>
/// Stands for a ExplosiveObject; the converters only move it whole.
/// </summary>
public class ExplosiveObjectProxy : ComponentProxy
{
}
