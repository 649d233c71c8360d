/*
 * Tests the shared settings class against a throwaway options file and debug log in a fresh
 * temporary directory. The constructor points the class's file paths at that directory and sets
 * the log level before any test runs. Dispose closes the log writer and removes the directory.
 * Log() closes the writer so that a test can read back everything written so far.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using RSSFlash;
using Xunit;

// RSSFlashConstants is static and shared, so every test that touches it stays in this one class.
public class RSSFlashConstantsTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own random directory.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public RSSFlashConstantsTests()
    {
        Directory.CreateDirectory(dir);
        // With these values, the last file path and the last file name join with a backslash to
        // give D:\lists\news.xml.
        File.WriteAllText(Path.Combine(dir, "options.xml"), "<options><option><version>3.11</version>"
            + @"<last_file_path>D:\lists</last_file_path><last_open_file>news.xml</last_open_file></option></options>");
        RSSFlashConstants.OptionsFile = Path.Combine(dir, "options.xml");
        RSSFlashConstants.DebugFile = Path.Combine(dir, "debug.txt");
        // At the Error level, Info messages are dropped while Error and Severe messages are
        // written.
        RSSFlashConstants.CurrentDebugLevel = (int)DebugLevel.Error;
        // SetDefaults reads into one shared data set, once per run of the reader: start each test as a new run.
        typeof(RSSFlashConstants).GetField("optionsdataset", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new DataSet());
    }

    public void Dispose()
    {
        // The writer is closed before the directory is deleted, because an open log file inside it
        // could make the delete fail.
        RSSFlashConstants.DebugStreamWriter?.Close();
        Directory.Delete(dir, true);
    }

    string Log()
    {
        // Closing flushes the buffered text, so the file holds every line written so far.
        RSSFlashConstants.DebugStreamWriter.Close();
        return File.ReadAllText(RSSFlashConstants.DebugFile);
    }

    [Fact]
    public void SetDefaultsReadsTheOptionsFile()
    {
        RSSFlashConstants.SetDefaults();
        Assert.Equal("3.11", RSSFlashConstants.Version);
        Assert.Equal(@"D:\lists\news.xml", RSSFlashConstants.DefaultRSSLinkFile);
        Assert.NotEmpty(RSSFlashConstants.UserName);
        Assert.Equal("", Log());
    }

    [Fact]
    public void SetDefaultsWithoutOptionsFileLogsAnErrorAndKeepsTheDefaults()
    {
        RSSFlashConstants.OptionsFile = Path.Combine(dir, "missing.xml");
        // The path is preset so the test can see that a missing options file leaves it unchanged.
        RSSFlashConstants.DefaultRSSLinkFile = @"C:\kept\list.xml";
        RSSFlashConstants.SetDefaults();
        Assert.Equal(@"C:\kept\list.xml", RSSFlashConstants.DefaultRSSLinkFile);
        Assert.StartsWith("Error:", Log());
        Assert.Contains("SetDefaults", Log());
    }

    [Fact]
    public void WriteLastOpenFileSplitsAtTheLastBackslash()
    {
        RSSFlashConstants.SetDefaults();
        RSSFlashConstants.WriteLastOpenFile(@"C:\feeds\list.xml");
        Assert.Equal(@"C:\feeds", RSSFlashConstants.last_file_path);
        Assert.Equal("list.xml", RSSFlashConstants.last_open_file);
        Assert.Equal(@"C:\feeds\list.xml", RSSFlashConstants.DefaultRSSLinkFile);
        DataSet options = new DataSet();
        options.ReadXml(RSSFlashConstants.OptionsFile);
        Assert.Equal(@"C:\feeds", options.Tables[0].Rows[0]["last_file_path"]);
        Assert.Equal("list.xml", options.Tables[0].Rows[0]["last_open_file"]);
    }

    [Fact]
    public void WriteLastOpenFileWithoutAPathLogsAnErrorAndChangesNothing()
    {
        RSSFlashConstants.SetDefaults();
        // The only backslash is at the start, so the path part is empty. The test expects an
        // error, and the list keeps the value read from options.xml.
        RSSFlashConstants.WriteLastOpenFile(@"\list.xml");
        Assert.Equal(@"D:\lists\news.xml", RSSFlashConstants.DefaultRSSLinkFile);
        Assert.StartsWith("Error:", Log());
    }

    /// <summary>
    /// Admins are raised to at least 5 and others to at least 15. A value above the minimum, such
    /// as 20, stays as it is.
    /// </summary>
    [Theory]
    [InlineData(true, 3, 5)]
    [InlineData(false, 10, 15)]
    [InlineData(false, 20, 20)]
    public void GetTimerIntervalRaisesToTheMinimum(bool admin, int interval, int expected)
    {
        RSSFlashConstants.Administrator = admin;
        Assert.Equal(expected, RSSFlashConstants.GetTimerInterval(interval));
    }

    [Fact]
    public void AdminUserIgnoresCase()
    {
        // The first name is expected to match even though its letters are in a different case.
        Assert.True(RSSFlashConstants.AdminUser("JDoe"));
        Assert.False(RSSFlashConstants.AdminUser("someone"));
    }

    [Fact]
    public void DisplayMessageWritesOnlyAtOrAboveTheCurrentLevel()
    {
        RSSFlashConstants.SetDefaults();
        // The Info line is dropped. An Error with an empty method and "=" gives 82 equals signs. A
        // Severe with both empty gives 82 spaces.
        RSSFlashConstants.DisplayMessage(DebugLevel.Info, "Dropped", "x");
        RSSFlashConstants.DisplayMessage(DebugLevel.Error, "", "=");
        RSSFlashConstants.DisplayMessage(DebugLevel.Severe, "", "");
        RSSFlashConstants.DisplayMessage(DebugLevel.Error, "Method", "value");
        string[] lines = Log().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
        Assert.Equal(new string('=', 82), lines[0]);
        Assert.Equal(new string(' ', 82), lines[1]);
        // The level label is padded to 10 and the method name to 30, and each part is split by
        // tabs before "=>" and the value.
        Assert.Equal("Error:".PadRight(10) + "\t" + "Method".PadRight(30) + "\t=>\t value", lines[2]);
        // The last line ends with a newline, so Split gives an empty fourth element.
        Assert.Equal(4, lines.Length);
    }

    [Fact]
    public void ValidatorsFollowTheirComments()
    {
        // Leading zeros are allowed, but a string of only zeros is not a natural number. Zero
        // counts as whole and positive. A positive number may start with a point but not end with
        // one.
        Assert.True(RSSFlashConstants.IsNaturalNumber("007"));
        Assert.False(RSSFlashConstants.IsNaturalNumber("000"));
        Assert.False(RSSFlashConstants.IsNaturalNumber(""));
        Assert.True(RSSFlashConstants.IsWholeNumber("0"));
        Assert.False(RSSFlashConstants.IsWholeNumber("1.5"));
        Assert.True(RSSFlashConstants.IsInteger("-12"));
        Assert.False(RSSFlashConstants.IsInteger("-"));
        Assert.False(RSSFlashConstants.IsInteger("1-2"));
        Assert.True(RSSFlashConstants.IsPositiveNumber(".5"));
        Assert.True(RSSFlashConstants.IsPositiveNumber("0"));
        Assert.False(RSSFlashConstants.IsPositiveNumber("5."));
        Assert.False(RSSFlashConstants.IsPositiveNumber("1.2.3"));
        Assert.True(RSSFlashConstants.IsNumber("-1.5"));
        Assert.False(RSSFlashConstants.IsNumber("1.2.3"));
        Assert.False(RSSFlashConstants.IsNumber("--1"));
        Assert.True(RSSFlashConstants.IsAlpha("abcXYZ"));
        Assert.False(RSSFlashConstants.IsAlpha("abc1"));
        Assert.True(RSSFlashConstants.IsAlphaNumeric("abc1"));
        Assert.False(RSSFlashConstants.IsAlphaNumeric("a-1"));
    }
}
