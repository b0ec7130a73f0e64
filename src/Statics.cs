/// <summary>
/// Holds one static int, Paramiz, which the win-screen test reads.
/// </summary>
public static class Statics
{
    public static int Paramiz;
}
