/*
 * Reads a verb and its arguments from the command line, calls the matching modFileSystem method
 * once and prints its result. It returns 0 for a known verb and 1 after printing USAGE.
 */
using System;

namespace CalneZo
{
	// Runs the modFileSystem job that the command names and prints what the module returns.
	internal static class Program
	{
		private const string USAGE = "usage: files DIR [PATTERN] [top] | dirs DIR [top] | exists PATH | write FILE [LINE...] | time FILE | delete FILE | version NAME";

		private static int Main(string[] args)
		{
			// With fewer than two arguments the verb becomes empty and falls through to USAGE, so
			// every case can read args[1].
			string sCmd = args.Length > 1 ? args[0] : "";
			// "top" counts only as the last of at least three arguments, so in "dirs top" the word
			// "top" is the folder.
			bool bTop = args.Length > 2 && args[args.Length - 1] == "top";
			switch (sCmd)
			{
				case "files":
					string[] arrNotAccessDirs = new string[modFileSystem.MAX_NOT_ACCESS_DIRS + 1];
					// Slot 0 holds the next free index as text, so "1" means no unreadable folder
					// is recorded yet.
					arrNotAccessDirs[0] = "1";
					// Example: "files D top" has three arguments with bTop set, so no pattern is
					// taken; "files D *.txt" also has three, and args[2] becomes the pattern.
					string sPattern = args.Length > (bTop ? 3 : 2) ? args[2] : modFileSystem.ALL_FILES;
					string[] arrFiles = modFileSystem.GetPathsFiles(args[1], sPattern, bTop ? modFileSystem.TOP_DIR : modFileSystem.ALL_SUBDIRS, ref arrNotAccessDirs);
					Console.WriteLine(arrFiles == null ? "no files" : string.Join(Environment.NewLine, arrFiles));
					for (int i = 1; i < int.Parse(arrNotAccessDirs[0]); i++)
					{
						Console.WriteLine("unreadable: " + arrNotAccessDirs[i]);
					}
					return 0;
				case "dirs":
					Console.WriteLine(string.Join(Environment.NewLine, modFileSystem.GetPathsDirs(args[1], bTop ? modFileSystem.TOP_DIR : modFileSystem.ALL_SUBDIRS)));
					return 0;
				case "exists":
					Console.WriteLine("file: " + modFileSystem.FileExists(args[1]) + ", folder: " + modFileSystem.DirectoryExists(args[1]));
					return 0;
				case "write":
					// The range args[2..] passes every argument after FILE as a separate line.
					Console.WriteLine(args.Length > 2 ? modFileSystem.FileWriteAllLines(args[1], args[2..]) : modFileSystem.FileWriteAllText(args[1]));
					return 0;
				case "time":
					Console.WriteLine(modFileSystem.FileGetLastWriteTime(args[1]));
					return 0;
				case "delete":
					Console.WriteLine(modFileSystem.FileDelete(args[1]));
					return 0;
				case "version":
					int iNumberOfVersion = 0;
					string sName = modFileSystem.FullFileNameWithoutVersion(args[1], ref iNumberOfVersion);
					Console.WriteLine(sName + " " + iNumberOfVersion);
					return 0;
			}
			Console.WriteLine(USAGE);
			return 1;
		}
	}
}
