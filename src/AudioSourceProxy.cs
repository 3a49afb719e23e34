/// <summary>
/// Stands for a AudioSource; the converters only move it whole.
/// </summary>
public class AudioSourceProxy : ComponentProxy
{
}
