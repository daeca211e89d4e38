// Stand-in for the Unity player: a console program that runs the game's frames.
public static class Program
{
    public static void Main(string[] args)
    {
    }
}
