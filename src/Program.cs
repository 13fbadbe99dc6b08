/*
 * Entry point that allows a single running instance, builds the hidden tray form, prepares it, and
 * runs a message loop with no main window.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Lorrabex.Tools;

namespace MelriTix
{
	/// <summary>
	/// メインクラス
	/// </summary>
	static class Program
	{
		/// <summary>
		/// メインエントリー
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			
			// The named mutex is seen across processes; a zero-length wait fails at once when
			// another instance holds it, and this process then returns silently.
			Mutex hMutex = new Mutex(false, "MelriTix");
			
			if (hMutex.WaitOne(0, false) == false)
			{//多重起動
				return;
			}

			mArgCheck("-initialize", args);
			
			Form1   f1 = new Form1();
			
			f1.mPrepare();

			// No form is passed, so nothing is shown and the loop runs until Application.Exit is
			// called from the tray menu.
			Application.Run();
			
			hMutex.ReleaseMutex();
		}

		/// <summary>
		/// 
		/// [関数引数]
		/// 
		/// strTarget	抽出したいパラメータの全文
		/// args		引数列
		/// 
		/// [戻り値]
		///     0       見つかった
		/// 	1       見つからなかった
		/// 
		/// [その他]
		/// 
		/// </summary>
		private static int mArgCheck(string strTarget, string[] args)
		{
			// Exact, case-sensitive comparison with each argument; an empty array returns 1.
			for(int i = 0; i < args.Length; i++)
			{
				if   (strTarget == args[i])
				{
					return 0;
				}
			}
			return 1;
		}
	}
}
