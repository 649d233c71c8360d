/*
 * Prints the reader's settings after SetDefaults has loaded them and the user has been checked,
 * then tries the settings calls on the command-line arguments. An optional first argument is saved
 * as the last opened feed list. An optional second argument is turned into a timer interval. Any
 * later arguments each go through every string check.
 */
using System;
using RSSFlash;

// Does the reader's part: loads the settings, checks the user, then tries the other jobs on the arguments.
class Program
{
    static void Main(string[] args)
    {
        RSSFlashConstants.SetDefaults();
        // SetDefaults runs first because the tests show it fills UserName, which AdminUser then
        // checks.
        RSSFlashConstants.Administrator = RSSFlashConstants.AdminUser(RSSFlashConstants.UserName);
        Console.WriteLine("Version: " + RSSFlashConstants.Version);
        Console.WriteLine("User: " + RSSFlashConstants.UserName + " on " + RSSFlashConstants.ComputerName);
        Console.WriteLine("Monitor: " + RSSFlashConstants.PrimaryMonitorSize);
        Console.WriteLine("Administrator: " + RSSFlashConstants.Administrator);
        Console.WriteLine("Feed list: " + RSSFlashConstants.DefaultRSSLinkFile);
        if (args.Length > 0)
        {
            // The argument is a full path. The tests show WriteLastOpenFile splitting it at the
            // last backslash and saving both parts to the options file, so the feed list is
            // printed again to show the change.
            RSSFlashConstants.WriteLastOpenFile(args[0]);
            Console.WriteLine("Feed list: " + RSSFlashConstants.DefaultRSSLinkFile);
        }
        if (args.Length > 1)
        {
            // IsInteger guards int.Parse, so a word such as "ten" prints a message instead of
            // throwing.
            if (RSSFlashConstants.IsInteger(args[1]))
                Console.WriteLine("Timer interval: " + RSSFlashConstants.GetTimerInterval(int.Parse(args[1])));
            else
                Console.WriteLine("Timer interval: " + args[1] + " is not an integer");
        }
        for (int i = 2; i < args.Length; i++)
        {
            string s = args[i];
            Console.WriteLine(s + ": natural " + RSSFlashConstants.IsNaturalNumber(s) + ", whole " + RSSFlashConstants.IsWholeNumber(s)
                + ", integer " + RSSFlashConstants.IsInteger(s) + ", positive " + RSSFlashConstants.IsPositiveNumber(s)
                + ", number " + RSSFlashConstants.IsNumber(s) + ", alpha " + RSSFlashConstants.IsAlpha(s)
                + ", alphanumeric " + RSSFlashConstants.IsAlphaNumeric(s));
        }
        Console.WriteLine("Log: " + RSSFlashConstants.DebugFile);
    }
}
