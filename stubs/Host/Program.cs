// Stand-in for the phone's launcher: starts the app on the phone stand-in (Phone) and reads the
// user's commands from standard input, printing the screen after each.
//   dotnet run --project stubs/Host [-- --photo FILE]   (FILE: the picture the gallery hands over)
using System;

namespace CymeVel.Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var photo = Array.IndexOf(args, "--photo") is var i && i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
            var phone = new Phone(photo);
            Console.WriteLine($"commands: {Phone.Commands}");
            Console.Write(phone.Start());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Console.Write(phone.Execute(line));
            }
        }
    }
}
