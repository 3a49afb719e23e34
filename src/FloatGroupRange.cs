/// <summary>
/// A group of three float values (Enemy's attack range).
/// </summary>
[System.Serializable]
public class FloatGroupRange
{
    public float[] value = new float[3];
}
