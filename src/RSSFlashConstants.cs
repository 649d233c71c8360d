/*
 * Holds the application's shared settings and debug log, and offers string checks for numbers and
 * letters. SetDefaults must run first: it opens the append-mode log writer and loads the options
 * row, and both are used later by DisplayMessage and WriteLastOpenFile. Until then, log writes
 * fail inside DisplayMessage's own catch, and WriteLastOpenFile's update fails and is caught
 * there. The option fields keep their initial values when the options file cannot be read.
 * WriteLastOpenFile writes the chosen feed file's folder and name back into that same row.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace RSSFlash
{
	public static class RSSFlashConstants
	{

        /// <summary>
        /// SetDefaults fills these from the first table and first row of the options XML, and
        /// WriteLastOpenFile changes that row and saves the whole set back to the file.
        /// </summary>
        private static DataSet optionsdataset = new DataSet();
        private static DataTable optionsdatatable = new DataTable();
        private static DataRow optionsdatarow;

        /// <summary>
        /// SetDefaults creates these, and DisplayMessage closes and reopens the writer when
        /// CloseOften is set.
        /// </summary>
        public static FileInfo DebugFileInfo;
        public static StreamWriter DebugStreamWriter;
        public static string UserName;
        public static string ComputerName;
        public static string UserDomainName;
        public static string PrimaryMonitorSize;

        public static bool Administrator = true;
        public static bool CloseOften = true;
        public static bool DebugEnabled = true;
        /// <summary>
        /// Compared as integers with each message's DebugLevel, so the default of Error writes only
        /// Error, Severe and None messages, and Info lines are skipped.
        /// </summary>
        public static int CurrentDebugLevel = (int)DebugLevel.Error;
        public static string DebugFile= Application.StartupPath+ @"\rssflashdebug.txt";
        public static string Version ="3.10";
        public static string last_file_path = Application.StartupPath;
        public static string last_open_file ="rssflashtreeview.xml";
        /// <summary>
        /// Built once from the two initial values above; SetDefaults and WriteLastOpenFile rebuild
        /// it whenever either part changes.
        /// </summary>
        public static string DefaultRSSLinkFile =last_file_path + @"\" + last_open_file ;
        public static string CheckURL = "http://www.bridedex.com";
        public static string OptionsFile = Application.StartupPath + @"\rssflashoptions.xml";
        public static string licenseFile = Application.StartupPath + @"\rssflashlicense.txt";
        public static string SaveFile = Application.StartupPath + @"\SaveFile.xml";
        public static string SLPD = "YOUR_SLPD_HERE";
		public static string NewLine ="\r\n";
        public static bool PopUpEnabled = false;
        public static int DefaultTimerInterval=15;
		
		public static System.Collections.Generic.List<string> AdminList = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Compares the given name with each list entry, ignoring case, and returns true on the
        /// first match.
        /// </summary>
        public static bool AdminUser(string UserName)
        {
            AdminList.Add("bridedex");
            AdminList.Add("jdoe");
            foreach (string username in RSSFlashConstants.AdminList)
            {
                if (username.Equals(UserName, StringComparison.CurrentCultureIgnoreCase))
                { return true; }
            }
            return false;
        }
        public static void SetDefaults()
        {
            // Opens the log for appending before the first DisplayMessage call, which writes
            // through DebugStreamWriter.
            DebugFileInfo = new FileInfo(RSSFlashConstants.DebugFile);
            DebugStreamWriter = DebugFileInfo.AppendText();

            RSSFlashConstants.DisplayMessage(DebugLevel.Info, "", "=");
            RSSFlashConstants.DisplayMessage(DebugLevel.Info, "SetDefaults", DateTime.Now.ToString());
            RSSFlashConstants.DisplayMessage(DebugLevel.Info, "", "=");

            try
            {
                // Opening the Option file
                optionsdataset.ReadXml(OptionsFile);
                optionsdatatable = optionsdataset.Tables[0];
                optionsdatarow = optionsdatatable.Rows[0];
                
                Version = optionsdatarow["version"].ToString();
                last_file_path = optionsdatarow["last_file_path"].ToString();
                last_open_file = optionsdatarow["last_open_file"].ToString();
                // A stored path of "." stands for the application's startup folder.
                if (last_file_path.Equals(".", StringComparison.CurrentCultureIgnoreCase))
                {
                    last_file_path = Application.StartupPath;
                }
                // Recomputed here because the field initializer used the values from before the
                // file was read.
                DefaultRSSLinkFile = last_file_path + @"\" + last_open_file;
            }
            catch (Exception e)
            {
                RSSFlashConstants.DisplayMessage(DebugLevel.Error, "SetDefaults", e.Message);
            }
            try
            {
                PrimaryMonitorSize = SystemInformation.PrimaryMonitorSize.ToString();
                UserName = SystemInformation.UserName;
                ComputerName = SystemInformation.ComputerName;
                UserDomainName = SystemInformation.UserDomainName;


            }
            catch (Exception e)
            {
                RSSFlashConstants.DisplayMessage(DebugLevel.Error, "SetDefaults", e.Message);
            }
            RSSFlashConstants.DisplayMessage(DebugLevel.Info, "SetDefaults CurrentDebugLevel", CurrentDebugLevel.ToString());
            RSSFlashConstants.DisplayMessage(DebugLevel.Info, "SetDefaults DebugFile", DebugFile);
            RSSFlashConstants.DisplayMessage(DebugLevel.Info, "SetDefaults DebugEnabled", DebugEnabled.ToString());
            RSSFlashConstants.DisplayMessage(DebugLevel.Info, "SetDefaults Version", Version);
            RSSFlashConstants.DisplayMessage(DebugLevel.Info, "SetDefaults last_file_path", last_file_path);
            RSSFlashConstants.DisplayMessage(DebugLevel.Info, "SetDefaults CheckURL", CheckURL);
            RSSFlashConstants.DisplayMessage(DebugLevel.Info, "SetDefaults OptionsFile", OptionsFile);
        }

        public static void WriteLastOpenFile(string filename)
        {
            RSSFlashConstants.DisplayMessage(DebugLevel.Info, "WriteLastOpenFile", "Method");
            try
            {
                // For "C:\feeds\news.xml" lastpos is 8, giving path "C:\feeds" and file
                // "news.xml". A name with no backslash (-1) or one only at index 0 goes to the
                // error branch and changes nothing.
                int lastpos = filename.LastIndexOf(@"\");
                if (lastpos>0)
                {
                    last_file_path = filename.Substring(0, lastpos);
                    last_open_file = filename.Substring(lastpos + 1);
                    DefaultRSSLinkFile = last_file_path + @"\" + last_open_file;
                    optionsdatarow["last_file_path"] = last_file_path;
                    optionsdatarow["last_open_file"] = last_open_file;
                    // Saves the whole dataset, so every other option in the row is written back as
                    // it was loaded.
                    optionsdataset.WriteXml(OptionsFile);

                    RSSFlashConstants.DisplayMessage(DebugLevel.Info, "WriteLastOpenFile last_file_path", last_file_path);
                    RSSFlashConstants.DisplayMessage(DebugLevel.Info, "WriteLastOpenFile OptionsFile", OptionsFile);
                }
                else
                {
                    RSSFlashConstants.DisplayMessage(DebugLevel.Error, "WriteLastOpenFile filename", filename);
                }

            }
            catch (Exception e)
            {
                RSSFlashConstants.DisplayMessage(DebugLevel.Error, "WriteLastOpenFile", e.Message);
            }

        }

        /// <summary>
        /// Clamps the requested interval to a minimum of 5 when Administrator is set, otherwise 15.
        /// For example, with Administrator true, 3 returns 5 and 20 returns 20. It also overwrites
        /// DefaultTimerInterval as a side effect.
        /// </summary>
        public static int GetTimerInterval(int interval)
        {
            if (Administrator) { DefaultTimerInterval = 5; } else { DefaultTimerInterval = 15; }
            if (interval <= DefaultTimerInterval)
            {
                RSSFlashConstants.DisplayMessage(DebugLevel.Info, "GetTimerInterval", DefaultTimerInterval.ToString());
                return DefaultTimerInterval;
            }
            else
            {
                RSSFlashConstants.DisplayMessage(DebugLevel.Info, "GetTimerInterval", interval.ToString());
                return interval;
            }
        }
        /// <summary>
        /// Writes one log line when logging is on and Level is at or above CurrentDebugLevel. An
        /// empty Method with Value "=" writes a rule of equals signs, and an empty Method with an
        /// empty Value writes a blank line.
        /// </summary>
        public static void DisplayMessage(DebugLevel Level, string Method, string Value)
        {
            try
            {
                if (DebugEnabled)
                {
                    if (CurrentDebugLevel <= (int)Level)
                    {
                        if ((Method == "") && (Value == "="))
                        {
                            DebugStreamWriter.WriteLine("==================================================================================");
                        }
                        else if ((Method == "") && (Value == ""))
                        {
                            DebugStreamWriter.WriteLine("                                                                                  ");
                        }
                        else
                        {
                            // Aligns columns: "Error:" padded to 10 characters, the method name
                            // padded to 30, then "=>" and the value, separated by tabs.
                            DebugStreamWriter.WriteLine((Level.ToString() + ":").PadRight(10) + "\t" + Method.PadRight(30) + "\t" + "=>" + "\t " + Value);
                        }
                        // Closing and reopening after every line puts each entry on disk at once.
                        if (CloseOften)
                        {
                            DebugStreamWriter.Close();
                            DebugStreamWriter = DebugFileInfo.AppendText();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (e is System.OutOfMemoryException) return;
                if (e is System.AppDomainUnloadedException) return;
                if (e is System.BadImageFormatException) return;
                if (e is System.CannotUnloadAppDomainException) return;
                if (e is System.ExecutionEngineException) return;
                if (e is System.InvalidProgramException) return;
                if (e is System.Threading.ThreadAbortException) return;

            }

        }
        /// <summary>
        /// Accepts only digits with at least one nonzero digit, so "007" passes while "000", "" and
        /// "-1" fail.
        /// </summary>
        public static bool IsNaturalNumber(String strNumber)
        {
            Regex objNotNaturalPattern = new Regex("[^0-9]");
            Regex objNaturalPattern = new Regex("0*[1-9][0-9]*");
            return !objNotNaturalPattern.IsMatch(strNumber) &&
            objNaturalPattern.IsMatch(strNumber);
        }

        /// <summary>
        /// Passes when no character is outside 0-9; an empty string also passes because nothing is
        /// rejected.
        /// </summary>
        public static bool IsWholeNumber(String strNumber)
        {
            Regex objNotWholePattern = new Regex("[^0-9]");
            return !objNotWholePattern.IsMatch(strNumber);
        }

        /// <summary>
        /// Allows an optional leading minus followed by digits: "-12" passes, while "1-2" and "-"
        /// fail.
        /// </summary>
        public static bool IsInteger(String strNumber)
        {
            Regex objNotIntPattern = new Regex("[^0-9-]");
            Regex objIntPattern = new Regex("^-[0-9]+$|^[0-9]+$");
            return !objNotIntPattern.IsMatch(strNumber) &&
            objIntPattern.IsMatch(strNumber);
        }

        /// <summary>
        /// Digits and dots only, ending in a digit, with at most one dot: ".5" and "3.14" pass,
        /// while "5." and "1.2.3" fail.
        /// </summary>
        public static bool IsPositiveNumber(String strNumber)
        {
            Regex objNotPositivePattern = new Regex("[^0-9.]");
            Regex objPositivePattern = new Regex("^[.][0-9]+$|[0-9]*[.]*[0-9]+$");
            Regex objTwoDotPattern = new Regex("[0-9]*[.][0-9]*[.][0-9]*");
            return !objNotPositivePattern.IsMatch(strNumber) &&
            objPositivePattern.IsMatch(strNumber) &&
            !objTwoDotPattern.IsMatch(strNumber);
        }

        /// <summary>
        /// Allows digits, one dot and one minus, and the value must end in a digit. "-.5" matches
        /// the real pattern (minus, dot, then 5), while "1-2" fails both patterns because a minus
        /// is allowed only first.
        /// </summary>
        public static bool IsNumber(String strNumber)
        {
            Regex objNotNumberPattern = new Regex("[^0-9.-]");
            Regex objTwoDotPattern = new Regex("[0-9]*[.][0-9]*[.][0-9]*");
            Regex objTwoMinusPattern = new Regex("[0-9]*[-][0-9]*[-][0-9]*");
            string strValidRealPattern = "^([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]+$";
            string strValidIntegerPattern = "^[-]?[0-9]+$";
            Regex objNumberPattern = new Regex("(" + strValidRealPattern + ")|(" + strValidIntegerPattern + ")");
            return !objNotNumberPattern.IsMatch(strNumber) &&
            !objTwoDotPattern.IsMatch(strNumber) &&
            !objTwoMinusPattern.IsMatch(strNumber) &&
            objNumberPattern.IsMatch(strNumber);
        }

        /// <summary>
        /// Checks ASCII letters only, so accented letters such as "é" fail, and an empty string
        /// passes.
        /// </summary>
        public static bool IsAlpha(String strToCheck)
        {
            Regex objAlphaPattern = new Regex("[^a-zA-Z]");
            return !objAlphaPattern.IsMatch(strToCheck);
        }

        public static bool IsAlphaNumeric(String strToCheck)
        {
            Regex objAlphaNumericPattern = new Regex("[^a-zA-Z0-9]");
            return !objAlphaNumericPattern.IsMatch(strToCheck);
        }

    }

    /// <summary>
    /// The comparison in DisplayMessage depends on this order (Message 0 through None 5). Setting
    /// CurrentDebugLevel to None therefore writes only messages logged at None.
    /// </summary>
    public enum DebugLevel
    {
        Message,
        Info,
        Warning,
        Error,
        Severe,
        None
    }
}
