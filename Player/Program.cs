using System;

/// <summary>
/// The start: dotnet run --project Player -- SCENE [v15ab], then commands on standard input.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "";
        bool v15ab = args.Length > 1 && args[1] == "v15ab";
        if (!SceneBuilder.Load(scene, v15ab))
        {
            Console.WriteLine("usage: Player game [v15ab] | editor | picker | tweens   (commands on standard input)");
            return 1;
        }
        CommandRunner.RunAll(Console.In);
        return 0;
    }
}
