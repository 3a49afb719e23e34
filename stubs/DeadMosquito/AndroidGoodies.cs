// Stands in for DeadMosquito's Android Goodies: only its namespace is named (by a using).
namespace DeadMosquito.AndroidGoodies
{
    internal static class Placeholder
    {
    }
}
