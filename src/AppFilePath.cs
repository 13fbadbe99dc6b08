/*
 * Returns the local application data folder with two fixed subfolder names appended, joined by
 * backslashes.
 */
using System;

namespace MelriTix
{
    class AppFilePath
    {
        public static String mGetApplicationDataPath()
        {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\" +
                    @"Norvivan" + @"\" +
                    @"MelriTix";
        }   

    }
}
