/*
 * Entry point: enables visual styles, then runs the main form, keeping it in MainFrm as the owner
 * of error message boxes.
 */
using System;
using System.Windows.Forms;

namespace Gpx2Crs
{
    static class Program
    {
        public static MainForm MainFrm;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            MainFrm = new MainForm();
            Application.Run(MainFrm);
        }
    }
}
