/*
 * Stores named settings as string values under a per-user application registry subkey, which the
 * constructor opens for writing or creates. Numbers and booleans are saved as text: WriteInt,
 * WriteUInt and WriteBool go through WriteSingle, while ReadInt, ReadUInt and ReadBool go through
 * ReadSingle, which parses that text as a float. A read returns true only when the value exists
 * and parses. Otherwise it gives back the default and returns false. A write returns false if
 * SetValue throws.
 */
using Microsoft.Win32;
using System.Windows.Forms;

namespace DSULogger
{
    public class NVSettings
    {
        private RegistryKey _settingsKey;

        public NVSettings(string settingsKey)
        {
            // Opening with writable true lets the Write methods store values; if the subkey does
            // not exist, OpenSubKey returns null and it is created instead.
            _settingsKey = Application.UserAppDataRegistry.OpenSubKey(settingsKey, true);
            if (_settingsKey == null) _settingsKey = Application.UserAppDataRegistry.CreateSubKey(settingsKey);
        }

        public bool ReadString(string strSubKey, out string value, string defValue)
        {
            bool bRetValue = false;
            
            try
            {
                // A value stored with a non-string registry type makes this cast throw, and the
                // catch turns that into the default.
                value = (string)_settingsKey.GetValue(strSubKey);

                if (value != null)
                    bRetValue = true;
                else
                    value = defValue;
            }
            catch (System.Exception) { value = defValue; }
            
            return bRetValue;
        }

        public bool ReadSingle(string strSubKey, out float value, float defValue)
        {
            bool bRetValue = false;
            value = 0.0f;
            
            try
            {
                string sTmp = (string)_settingsKey.GetValue(strSubKey);

                // For example, stored text "12" yields 12 and true, while "abc" yields the default
                // and false.
                if ((sTmp != null) && float.TryParse(sTmp, out value))
                    bRetValue = true;
                else
                    value = defValue;
            }
            catch (System.Exception) { value = defValue; }
                        
            return bRetValue;
        }

        public bool ReadInt(string strSubKey, out int value, int defValue)
        {
            bool bRetValue = false;
            float fTmp = 0.0f;
            
            bRetValue = ReadSingle(strSubKey, out fTmp, defValue);

            if (bRetValue)
                value = (int)fTmp;
            else
                value = defValue;
                        
            return bRetValue;
        }

        public bool ReadUInt(string strSubKey, out uint value, uint defValue)
        {
            bool bRetValue = false;
            float fTmp = 0.0f;
            
            bRetValue = ReadSingle(strSubKey, out fTmp, defValue);

            if (bRetValue)
                value = (uint)fTmp;
            else
                value = defValue;
                        
            return bRetValue;
        }

        public bool ReadBool(string strSubKey, out bool value, bool defValue)
        {
            bool bRetValue = false;
            uint tmp;

            // The default goes in as 1 or 0 so a missing value maps back to it; a stored "0.5"
            // truncates to 0 and reads as false.
            if(bRetValue = ReadUInt(strSubKey, out tmp, (defValue == true)?(uint)1:(uint)0))
                value = (tmp > 0)?true:false;               
            else
                value = defValue;
                        
            return bRetValue;
        }

        public bool WriteString(string strSubKey, string value)
        {
            bool bRetValue = true;

            try { _settingsKey.SetValue(strSubKey, value); }
            catch (System.Exception) { bRetValue = false; }

            return bRetValue;
        }

        public bool WriteSingle(string strSubKey, float value)  
        {
            bool bRetValue = true;

            try { _settingsKey.SetValue(strSubKey, value.ToString()); }
            catch (System.Exception) { bRetValue = false; }

            return bRetValue;
        }

        public bool WriteInt(string strSubKey, int value)       
        {
            return WriteSingle(strSubKey, value);       
        }

        public bool WriteUInt(string strSubKey, uint value)     
        {
            return WriteSingle(strSubKey, value);        
        }

        public bool WriteBool(string strSubKey, bool value)     
        {
            // Booleans are stored as the text of 1 or 0, which ReadBool reads back through
            // ReadUInt.
            return WriteSingle(strSubKey, value==true?1.0f:0.0f);     
        }
    }
}
