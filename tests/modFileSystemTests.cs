/*
 * Gives each test a fresh temp folder holding top.txt, top.log and a/b/deep.txt, and deletes it
 * afterwards in Dispose. The tests then check modFileSystem's results against that tree. Path
 * lists are sorted ordinally before comparison, so the tests do not depend on enumeration order.
 */
using System;
using System.IO;
using System.Runtime.Versioning;
using Xunit;

namespace CalneZo
{
	public sealed class modFileSystemTests : IDisposable
	{
		/// <summary>
		/// A random name under the temp path keeps each test instance's tree apart from the others.
		/// </summary>
		private readonly string fdnTmp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public modFileSystemTests()
		{
			// One call creates the root, "a" and "b".
			Directory.CreateDirectory(Path.Combine(fdnTmp, "a", "b"));
			File.WriteAllText(Path.Combine(fdnTmp, "top.txt"), "1");
			File.WriteAllText(Path.Combine(fdnTmp, "top.log"), "2");
			File.WriteAllText(Path.Combine(fdnTmp, "a", "b", "deep.txt"), "3");
		}

		public void Dispose()
		{
			Directory.Delete(fdnTmp, true);
		}

		/// <summary>
		/// Builds a tracking array of capacity MAX_NOT_ACCESS_DIRS + 1 whose count slot says no
		/// entries are recorded.
		/// </summary>
		private static string[] NewNotAccessDirs()
		{
			string[] arrNotAccessDirs = new string[modFileSystem.MAX_NOT_ACCESS_DIRS + 1];
			arrNotAccessDirs[0] = "1";
			return arrNotAccessDirs;
		}

		private static string[] Sorted(string[] arr)
		{
			// Sorts in place with ordinal comparison, so the result does not depend on culture.
			Array.Sort(arr, StringComparer.Ordinal);
			return arr;
		}

		[Fact]
		public void GetPathsFilesFindsByPatternUnderSubfoldersOrTopOnlyAndNullForMissingFolder()
		{
			string[] arrNotAccessDirs = NewNotAccessDirs();
			Assert.Equal(new[] { Path.Combine(fdnTmp, "a", "b", "deep.txt"), Path.Combine(fdnTmp, "top.txt") },
				Sorted(modFileSystem.GetPathsFiles(fdnTmp, "*.txt", modFileSystem.ALL_SUBDIRS, ref arrNotAccessDirs)));
			Assert.Equal(new[] { Path.Combine(fdnTmp, "top.txt") },
				modFileSystem.GetPathsFiles(fdnTmp, "*.txt", modFileSystem.TOP_DIR, ref arrNotAccessDirs));
			// The count stays "1" after both searches because no folder in the readable tree was
			// skipped.
			Assert.Equal("1", arrNotAccessDirs[0]);
			// A missing root folder yields null, not an empty array.
			Assert.Null(modFileSystem.GetPathsFiles(Path.Combine(fdnTmp, "none"), modFileSystem.ALL_FILES, modFileSystem.ALL_SUBDIRS, ref arrNotAccessDirs));
		}

		[Fact]
		[UnsupportedOSPlatform("windows")]
		public void GetPathsFilesSkipsAndRecordsUnreadableFolderOnce()
		{
			string fdnLocked = Path.Combine(fdnTmp, "locked");
			Directory.CreateDirectory(fdnLocked);
			File.WriteAllText(Path.Combine(fdnLocked, "hidden.txt"), "4");
			// With all Unix permissions removed, listing the folder fails; the attribute marks the
			// test as unsupported on Windows.
			File.SetUnixFileMode(fdnLocked, UnixFileMode.None);
			try
			{
				string[] arrNotAccessDirs = NewNotAccessDirs();
				// The second pass with the same array shows that the folder is recorded once: the
				// count stays "2" and slot 2 stays null.
				for (int i = 0; i < 2; i++)
				{
					Assert.Equal(new[] { Path.Combine(fdnTmp, "a", "b", "deep.txt"), Path.Combine(fdnTmp, "top.txt") },
						Sorted(modFileSystem.GetPathsFiles(fdnTmp, "*.txt", modFileSystem.ALL_SUBDIRS, ref arrNotAccessDirs)));
					Assert.Equal("2", arrNotAccessDirs[0]);
					Assert.Equal(fdnLocked, arrNotAccessDirs[1]);
					Assert.Null(arrNotAccessDirs[2]);
				}
				// This array is already full ("2" with one entry), so the call must hand back a
				// longer array through ref, with the count raised to "3".
				string[] arrFull = { "2", fdnTmp };
				Assert.NotNull(modFileSystem.GetPathsFiles(fdnTmp, "*.txt", modFileSystem.ALL_SUBDIRS, ref arrFull));
				Assert.Equal(new[] { "3", fdnTmp, fdnLocked }, arrFull);
			}
			finally
			{
				// Restoring the permissions in finally lets Dispose delete the tree even when an
				// assertion fails.
				File.SetUnixFileMode(fdnLocked, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
			}
		}

		[Fact]
		public void GetPathsDirsListsFolders()
		{
			Assert.Equal(new[] { Path.Combine(fdnTmp, "a"), Path.Combine(fdnTmp, "a", "b") },
				Sorted(modFileSystem.GetPathsDirs(fdnTmp, modFileSystem.ALL_SUBDIRS)));
			Assert.Equal(new[] { Path.Combine(fdnTmp, "a") }, modFileSystem.GetPathsDirs(fdnTmp, modFileSystem.TOP_DIR));
		}

		[Fact]
		public void ExistsTellsFilesAndFoldersApart()
		{
			string ffn = Path.Combine(fdnTmp, "top.txt");
			Assert.True(modFileSystem.FileExists(ffn));
			Assert.False(modFileSystem.FileExists(fdnTmp));
			Assert.True(modFileSystem.DirectoryExists(fdnTmp));
			Assert.False(modFileSystem.DirectoryExists(ffn));
		}

		[Fact]
		public void WritesTextAndLinesUnlessFolderIsMissing()
		{
			string ffn = Path.Combine(fdnTmp, "w.txt");
			// Reading back with goTextEncodDef checks that non-ASCII characters survive in the
			// module's default encoding.
			Assert.True(modFileSystem.FileWriteAllText(ffn, "héllo"));
			Assert.Equal("héllo", File.ReadAllText(ffn, modFileSystem.goTextEncodDef));
			Assert.True(modFileSystem.FileWriteAllLines(ffn, new[] { "one", "twö" }));
			Assert.Equal(new[] { "one", "twö" }, File.ReadAllLines(ffn, modFileSystem.goTextEncodDef));
			// When the parent folder is missing, both writers return false instead of throwing.
			string ffnNoDir = Path.Combine(fdnTmp, "none", "w.txt");
			Assert.False(modFileSystem.FileWriteAllText(ffnNoDir, "x"));
			Assert.False(modFileSystem.FileWriteAllLines(ffnNoDir, new[] { "x" }));
		}

		[Fact]
		public void FileGetLastWriteTimeIsFilesTime()
		{
			string ffn = Path.Combine(fdnTmp, "top.txt");
			File.SetLastWriteTime(ffn, new DateTime(2020, 3, 4, 5, 6, 7));
			// Both sides format the same local time with the default ToString, so the check holds
			// under any current culture.
			Assert.Equal(File.GetLastWriteTime(ffn).ToString(), modFileSystem.FileGetLastWriteTime(ffn));
		}

		[Fact]
		public void FileDeleteRemovesFile()
		{
			string ffn = Path.Combine(fdnTmp, "top.txt");
			Assert.True(modFileSystem.FileDelete(ffn));
			Assert.False(File.Exists(ffn));
		}

		[Theory]
		[InlineData("a.txt.12", "a.txt", 12)]
		[InlineData("song.mp3", "song.mp3", 0)]
		public void FullFileNameWithoutVersionSplitsNumberOnly(string ffnWithNumbVer, string sExpected, int iExpected)
		{
			// Starting at -1 proves that the method writes 0 when the name has no numeric suffix,
			// as with "song.mp3".
			int iNumberOfVersion = -1;
			Assert.Equal(sExpected, modFileSystem.FullFileNameWithoutVersion(ffnWithNumbVer, ref iNumberOfVersion));
			Assert.Equal(iExpected, iNumberOfVersion);
		}
	}
}
