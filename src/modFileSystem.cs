using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.IO;
using System.Text;

namespace CalneZo
{
	[StandardModule]
	internal sealed class modFileSystem
	{
		public const string NS = "";

		public const char S1 = ' ';

		public const string S2 = "  ";

		public const string S3 = "   ";

		public const char CHR_0 = '0';

		public const char CHR_1 = '1';

		public const char CHR_2 = '2';

		public const char CHR_5 = '5';

		public const char CHR_59 = '5';

		public const char CHR_COLON = ':';

		public const char CHR_ASTER = '*';

		public const char CHR_POINT = '.';

		public const char DASH_1 = '—';

		public const char B_S = '\\';

		public const char U_LINE = '_';

		public const char RND_L = '(';

		public const char RND_R = ')';

		public const string CCCCC = ":::::";

		public const string MSK_CCC = "*:::::";

		public const int MAX_NOT_ACCESS_DIRS = 100000;

		public const string ALL_FILES = "*.*";

		public const string ALL_DIRS = "*";

		public const string MSK_SHARP = "*#*";

		public const string MSK_QUEST = "*?*";

		public const SearchOption ALL_SUBDIRS = SearchOption.AllDirectories;

		public const SearchOption TOP_DIR = SearchOption.TopDirectoryOnly;

		public static Encoding goTextEncodDef = Encoding.Default;

		public static string[] GetPathsFiles(string fdn, string sFileSearchPatern, SearchOption oDirSearchOpt, ref string[] arrNotAccessDirs)
		{
			string[] result;
			try
			{
				result = Directory.GetFiles(fdn, sFileSearchPatern, oDirSearchOpt);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				try
				{
					result = modFileSystem.MyArrayFiles(fdn, sFileSearchPatern, oDirSearchOpt, ref arrNotAccessDirs);
					ProjectData.ClearProjectError();
					return result;
				}
				catch (Exception ex2)
				{
					ProjectData.SetProjectError(ex2);
					ProjectData.ClearProjectError();
				}
				ProjectData.ClearProjectError();
				return null;
			}
			return result;
		}

		private static string[] MyArrayFiles(string fdn, string sFileSearchPatern, SearchOption oDirSearchOpt, ref string[] arrNotAccessDirs)
		{
			string[] result;
			string[] arrTmpDirs = modFileSystem.GetPathsDirs(fdn, oDirSearchOpt);
			string[] arrFiles = new string[1000001];
			checked
			{
				int iLastFile = -1;
				string[] array2 = arrTmpDirs;
				int i = 0;
				while (i < array2.Length)
				{
					string fdnTmp = array2[i];
					i++;
					if (LikeOperator.LikeString(fdnTmp, "*:::::", CompareMethod.Binary))
					{
						string fdnNotAccess = fdnTmp.Replace(":::::", "");
						int iFound = Array.IndexOf<string>(arrNotAccessDirs, fdnNotAccess);
						if (iFound > 0 && arrNotAccessDirs[iFound].Equals(fdnNotAccess))
						{
							continue;
						}
						int iNextFree = Conversions.ToInteger(arrNotAccessDirs[0]);
						if (iNextFree > arrNotAccessDirs.GetUpperBound(0))
						{
							arrNotAccessDirs = (string[])Utils.CopyArray(arrNotAccessDirs, new string[arrNotAccessDirs.GetUpperBound(0) * 2 + 1]);
						}
						arrNotAccessDirs[iNextFree] = fdnNotAccess;
						arrNotAccessDirs[0] = Conversions.ToString(iNextFree + 1);
					}
					else
					{
						string[] arrDirFiles = modFileSystem.DirectoryGetFiles(fdnTmp, sFileSearchPatern, SearchOption.TopDirectoryOnly);
						if (arrDirFiles != null)
						{
							if (arrDirFiles.Length != 0)
							{
								int upperBound = arrDirFiles.GetUpperBound(0);
								for (int j = 0; j <= upperBound; j++)
								{
									iLastFile++;
									arrFiles[iLastFile] = arrDirFiles[j];
								}
							}
						}
					}
				}
				if (iLastFile == -1)
				{
					result = null;
				}
				else
				{
					arrFiles = (string[])Utils.CopyArray(arrFiles, new string[iLastFile + 1]);
					result = arrFiles;
				}
				return result;
			}
		}

		public static string[] GetPathsDirs(string fdn, SearchOption oSearchOpt)
		{
			string[] result;
			try
			{
				result = modFileSystem.DirectoryGetDirectories(fdn, "*", oSearchOpt);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
				result = new string[]
				{
					fdn
				};
			}
			return result;
		}

		private static string[] MyArrayDirs(string fdn)
		{
			string[] arrDirs = new string[1000001];
			int i = 0;
			arrDirs[i] = fdn;
			modFileSystem.ArrayDirectories(ref fdn, ref arrDirs, ref i);
			return (string[])Utils.CopyArray(arrDirs, new string[checked(i + 1)]);
		}

		private static void ArrayDirectories(ref string fdn, ref string[] arrDirs, ref int i)
		{
			string[] directories;
			try
			{
				directories = Directory.GetDirectories(fdn, "*", SearchOption.TopDirectoryOnly);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				fdn += ":::::";
				ProjectData.ClearProjectError();
				return;
			}
			if (directories != null)
			{
				if (directories.Length != 0)
				{
					string[] array = directories;
					for (int j = 0; j < array.Length; j++)
					{
						string fdnSub = array[j];
						checked
						{
							i++;
							arrDirs[i] = fdnSub;
							modFileSystem.ArrayDirectories(ref arrDirs[i], ref arrDirs, ref i);
						}
					}
				}
			}
		}

		public static bool FileDelete(string ffn)
		{
			bool result;
			try
			{
				File.Delete(ffn);
				result = File.Exists(ffn) == false;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				result = false;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		public static bool FileExists(string ffn)
		{
			bool result;
			try
			{
				result = File.Exists(ffn);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				result = false;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		public static bool DirectoryExists(string fdn)
		{
			bool result;
			try
			{
				result = Directory.Exists(fdn);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				result = false;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		public static string[] DirectoryGetFiles(string fdn, string sFilesSearchPatern = "*.*", SearchOption oSearchOpt = SearchOption.TopDirectoryOnly)
		{
			string[] result;
			try
			{
				result = Directory.GetFiles(fdn, sFilesSearchPatern, oSearchOpt);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
				result = null;
			}
			return result;
		}

		public static string[] DirectoryGetDirectories(string fdn, string sDirsSearchPatern = "*", SearchOption oSearchOpt = SearchOption.TopDirectoryOnly)
		{
			string[] result;
			try
			{
				result = Directory.GetDirectories(fdn, sDirsSearchPatern, oSearchOpt);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				try
				{
					result = modFileSystem.MyArrayDirs(fdn);
					ProjectData.ClearProjectError();
					return result;
				}
				catch (Exception ex3)
				{
					ProjectData.SetProjectError(ex3);
					ProjectData.ClearProjectError();
				}
				ProjectData.ClearProjectError();
				result = new string[]
				{
					fdn
				};
			}
			return result;
		}

		public static bool FileWriteAllLines(string ffn, string[] arrContents)
		{
			bool result;
			try
			{
				File.WriteAllLines(ffn, arrContents, modFileSystem.goTextEncodDef);
				result = true;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				result = false;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		public static bool FileWriteAllText(string ffn, string sText = "")
		{
			bool result;
			try
			{
				File.WriteAllText(ffn, sText, modFileSystem.goTextEncodDef);
				result = true;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				result = false;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		public static string FileGetLastWriteTime(string ffn)
		{
			string result;
			try
			{
				result = File.GetLastWriteTime(ffn).ToString();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				result = "";
				ProjectData.ClearProjectError();
			}
			return result;
		}

		public static string FullFileNameWithoutVersion(string ffnWithNumbVer, ref int iNumberOfVersion)
		{
			string result;
			checked
			{
				int iLastPoint = ffnWithNumbVer.LastIndexOf('.');
				if (LikeOperator.LikeString(ffnWithNumbVer.Substring(iLastPoint + 1), "*#*", CompareMethod.Binary))
				{
					try
					{
						iNumberOfVersion = Conversions.ToInteger(ffnWithNumbVer.Substring(iLastPoint + 1));
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						iNumberOfVersion = 0;
						result = ffnWithNumbVer;
						ProjectData.ClearProjectError();
						return result;
					}
					result = ffnWithNumbVer.Substring(0, iLastPoint);
				}
				else
				{
					result = ffnWithNumbVer;
				}
				return result;
			}
		}
	}

}
