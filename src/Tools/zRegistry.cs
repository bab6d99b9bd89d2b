using System;
using Microsoft.Win32;

namespace RensaRio.Tools
{
    /// <summary>
    /// Wraps HKEY_CURRENT_USER. SetRoot must succeed before any get or set call, because those use
    /// rkroot without checking it.
    /// </summary>
    class zRegistry
    {
        //Constructors
        public zRegistry()
        {
            rkHKCU = Registry.CurrentUser;
            rkroot = null;
        }

        //Methods
        public bool CreateKey(String path) //i.e. Software\\Microsoft
        {
            bool success = false;

            if (rkHKCU.CreateSubKey(path) != null)
            {
                success = true;
            }

            return success;
        }

        public bool SetRoot(String path) //i.e. Software\\Microsoft
        {
            bool success = false;

            // The key is opened writable, which the Set methods need; a missing key leaves rkroot
            // null and returns false. A key opened by an earlier call is closed first.
            if (rkroot != null)
            {
                rkroot.Close();
            }
            rkroot = rkHKCU.OpenSubKey(path, true);
            if (rkroot != null)
            {
                pathroot = path;
                success = true;
            }

            return success;
        }

        public object GetValue(String path) //i.e. lastrun
        {
            object value = null;
            value = rkroot.GetValue(path);
            return value;
        }

        public void SetValue(String path, object value) //i.e. lastrun
        {
            rkroot.SetValue(path, value);
        }

        public String GetString(String path) //i.e. lastrun
        {
            // The cast throws if the stored value is not a string; an absent value gives "".
            String value = (String)rkroot.GetValue(path, "");
            return value;
        }

        public void SetString(String path, String value) //i.e. lastrun
        {
            rkroot.SetValue(path, value, RegistryValueKind.String);
        }

        public int GetInt(String path) //i.e. color
        {
            // The cast throws if the stored value is not a DWORD; an absent value gives 0.
            int value = (int)rkroot.GetValue(path, 0);
            return value;
        }

        public void SetInt(String path, int value) //i.e. color
        {
            rkroot.SetValue(path, value, RegistryValueKind.DWord);
        }

        public bool GetBool(String path) //i.e. autoexecute
        {
            bool value = (GetInt(path) != 0);
            return value;
        }

        public void SetBool(String path, bool value) //i.e. autoexecute
        {
            // Stored as a DWORD 1 or 0, so GetBool treats any nonzero value as true.
            Int32 ivalue = (value == true) ? 1 : 0;
            SetInt(path, ivalue);
        }

        //Data
        Microsoft.Win32.RegistryKey rkHKCU;
        Microsoft.Win32.RegistryKey rkroot;
        String pathroot;
    }
}
