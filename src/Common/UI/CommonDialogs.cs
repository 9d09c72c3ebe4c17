using System;

namespace Common.UI
{
    public static class CommonDialogs
    {
        /// <summary>
        /// Poza programem Meltalix komunikat trafia na konsolę
        /// </summary>
        public static void MessageBoxInfo(string text)
        {
            Console.WriteLine(text);
        }
    }
}
