/// <summary>
/// Stands for a Rigidbody; the converters only move it whole.
/// </summary>
public class RigidbodyProxy : ComponentProxy
{
}
