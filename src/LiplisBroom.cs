/*
 * Command-line tool that deletes files: "/a" deletes every file under a directory tree and "/o"
 * deletes one file. Main reads the command and path, command dispatches, and directory mode
 * gathers all paths recursively before deleting each one. Failures are swallowed at each level, so
 * the exit code is 0 unless Main's own catch returns 9.
 */
using System.IO;
using System.Collections.Generic;

namespace LiplisBroom
{
	public class LiplisBroom
	{

		//------------------------------
		//基礎
		//------------------------------
		//-------------------------
		//Main
		//-------------------------
		static int Main(string[] args)
		{
			try
			{
				string com = "";
				string op = "";

				// With no arguments or more than two, nothing is done and 0 is returned.
				if (args.Length == 1)
				{
					// With one argument the path stays empty, which fails both existence checks,
					// so nothing is deleted.
					com = args[0];
				}
				else if (args.Length == 2)
				{
					com = args[0];
					op = args[1];
				}
				else
				{
					return 0;
				}

				return command(com, op);
			}
			catch
			{
				//プロセスエラー
				return 9;
			}
		}


		//-------------------------
		//コマンド実行
		//-------------------------
		private static int command(string pCom, string pOp)
		{
			try
			{
				// Unknown commands fall through and still return 0.
				switch (pCom)
				{
					case "/a":
						deleteFileTargetDir(pOp);
						break;
					case "/o":
						deleteTargetFile(pOp);
						break;
				}

			}
			catch
			{

			}

			return 0;
		}



		//-------------------------
		//指定したディレクトリにあるファイルを削除
		//-------------------------
		private static void deleteFileTargetDir(string path)
		{
			try
			{
				if (checkDir(path))
				{
					List<string> listAllFilePath = new List<string>();

					// The whole tree is listed before any deletion starts; the directories
					// themselves are left in place.
					getFileList(path, "*.*", ref listAllFilePath);

					foreach (string fPath in listAllFilePath)
					{
						deleteTargetFile(fPath);
					}
				}

			}
			catch
			{

			}
		}


		//-------------------------
		//指定したファイルを削除
		//-------------------------
		private static void deleteTargetFile(string path)
		{
			if (checkFileExist(path))
			{
				//存在した場合
				try
				{
					new FileInfo(path).Delete();
				}
				catch
				{

				}
			}
		}

		//-------------------------
		//指定したディレクトリにあるすべてのファイルのパスをリストにして返す
		//-------------------------
		public static void getFileList(string folder, string searchPattern, ref List<string> result)
		{
			try
			{

				//単一だけの検索
				string[] list = Directory.GetFiles(folder, searchPattern);
				// An unreadable folder ends in the catch, losing its subtree but keeping the paths
				// already gathered.
				result.AddRange(list);

				//ディレクトリ以下にあるディレクトリを取得
				string[] dic = Directory.GetDirectories(folder);
				foreach (string dir in dic)
				{
					getFileList(dir, searchPattern, ref result);
				}
			}
			catch
			{

			}
		}



		//-------------------------
		//ファイル存在確認
		//-------------------------
		public static bool checkFileExist(string path)
		{
			// File.Exists is false for a directory, so "/o" on a folder deletes nothing.
			return File.Exists(path);
		}


		//-------------------------
		//ディレクトリ存在確認
		//-------------------------
		public static bool checkDir(string path)
		{
			try
			{
				//存在確認
				if (Directory.Exists(path))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch
			{
				return false;
			}
		}


	}
}
