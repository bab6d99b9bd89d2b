/*
 * Describes one network device with placeholder defaults, and prints as the short name followed by
 * the address in brackets.
 */
using System;

namespace RensaRio
{
    /// <summary>
    /// Devices sort by short name only; CompareTo returns 0 for any object that is not a
    /// CalrevikDevice.
    /// </summary>
    public class CalrevikDevice : IComparable
    {
        public string fullname;
        public string shortname;
        public string deviceid;
        public string ipaddress;
        public string apibaseurl;
        public int apiport;
        public int version_major;
        public int version_minor;

        public CalrevikDevice()
        {
            // Names start as "{unknown}" and the port as 0; port 0 is what the application treats
            // as no stored pairing.
            this.fullname = "{unknown}";
            this.shortname = "{unknown}";
            this.deviceid = "";
            this.ipaddress = "";
            this.apibaseurl = "";
            this.apiport = 0;
            this.version_major = 0;
            this.version_minor = 0;
        }

        public override string ToString()
        {
            return shortname + " : [" + ipaddress + "]";
        }

        int IComparable.CompareTo(Object obj)
        {
            if (obj is CalrevikDevice)
            {
                CalrevikDevice other = (CalrevikDevice)obj;
                // String.Compare is culture-sensitive, and a null short name sorts before any
                // non-null one.
                return String.Compare(this.shortname, other.shortname);
            }
            return 0;
        }
    }

}
