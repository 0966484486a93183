/*
 * Plain property bag for configuration values: a description, file and time server settings, two
 * sets of FTP server address, name and user name, and an integer version number.
 */
using System;

namespace RFEUtilities
{
    class ConfigurationJSON
    {
        public string Description { get; set; }
        public string FileServerIP { get; set; }
        public string TimeServer { get; set; }
        public string FTPServerIP { get; set; }
        public string FTPServerName { get; set; }
        public string FTPUserName { get; set; }
        public string FTPServerIP2 { get; set; }
        public string FTPServerName2 { get; set; }
        public string FTPUserName2 { get; set; }
        public int Version { get; set; }
    }
}
