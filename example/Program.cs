using System;

// dotnet run --project example [--offline] [--signed-in] [--prefs FILE] < commands
class Program
{
    static int Main(string[] args)
    {
        bool offline = false, signedIn = false;
        string prefs = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--offline") offline = true;
            else if (args[i] == "--signed-in") signedIn = true;
            else if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
            else
            {
                Console.Error.WriteLine("usage: Example [--offline] [--signed-in] [--prefs FILE] (commands on standard input; 'help' lists them)");
                return 2;
            }
        }
        Start.Print = Console.WriteLine;
        Start.Boot(offline, signedIn, prefs);
        string line;
        while (!Start.Quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            Start.Command(line);
        }
        if (!Start.Quit) Start.Command("quit");
        return 0;
    }
}
