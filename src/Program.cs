/*
 * Starts the application by running the main editor window on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace SotaRec_Photo
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
